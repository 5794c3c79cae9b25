/*
 * Carries one party's form fields, including a required name and an uploaded Excel file, on a
 * class derived from SqlBuilder.
 */
using System.Web;
using DAL;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;

namespace Transport.Models.Master
{
    public class PartyModels:SqlBuilder
    {
        public string SNo { get; set; }
        public string Sysid { get; set; }

        /// <summary>
        /// Model validation fails with this message when the name is null, empty or only
        /// whitespace.
        /// </summary>
        [Required(ErrorMessage="Party Name is Required")]
        public string PartyName { get; set; }
        public string PartyCompany { get; set; }
        public string Mobile { get; set; }
        public string GSTNO { get; set; }
        public string Address  { get; set; }
        public string Description { get; set; }
        public HttpPostedFileBase ExcelFile { get; set; }
    }
}
