/*
 * Product form model deriving from SqlBuilder; product_name and description must be present, and
 * Success, Message and JavascriptToRun sit on the same object as the input fields.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using DAL;

namespace WebApp.Models
{
    public class ProductModels:SqlBuilder
    {
        public string SNo { get; set; }

        public string SysId { get; set; }

        /// <summary>
        /// Required fails validation on a null, empty or whitespace-only value and reports this
        /// message.
        /// </summary>
        [Required(ErrorMessage = "Name is Required")]
        public string product_name { get; set; }

        [Required(ErrorMessage = "description is Required")]
        public string description { get; set; }

        public string Role_SysId { get; set; }
        public bool Success { get; set; }

        public string Message { get; set; }

        public string JavascriptToRun { get; set; }
    }
}
