/*
 * User account model deriving from SqlBuilder, with contact details, login name, password fields
 * and a profile image. The constructor sets img to a default picture path, so a new instance has a
 * path until one is assigned. Validation requires mobile, logname and pwd and checks the email
 * format.
 */
using System.Web;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DAL;

namespace WebApp.Models
{
    public class UserModels:SqlBuilder
    {

        public string SNO { get; set; }
        public string Sys_Id { get; set; }
        public string name { get; set; }

        [Required(ErrorMessage = "MobileNo is Required")]
        public string mobile { get; set; }

        /// <summary>
        /// EmailAddress treats null as valid, so a missing email passes and only a malformed value
        /// fails.
        /// </summary>
        [EmailAddress(ErrorMessage = "Invalid Email Address")]
        public string email { get; set; }

        public string usertype { get; set; }

        public string logintype { get; set; }

        [DisplayName("Profile Pic")]
        public string img { get; set; }
        /// <summary>
        /// UserName and Password exist alongside logname and pwd; only the latter pair is required.
        /// </summary>
        public string UserName { get; set; }
        public string Password { get; set; }

        public UserModels()
        {
            // The path is app-relative (~), so it must be resolved before use as a URL.
            img = "~/App_Files/Images/default.png";
        }
        /// <summary>
        /// Binds an uploaded picture; img keeps the default path unless other code overwrites it.
        /// </summary>
        public HttpPostedFileWrapper ImageFile { get; set; }

        [Required(ErrorMessage = "Logname is Required")]
        public string logname { get; set; }
        [Required(ErrorMessage = "Password is Required")]
        public string pwd { get; set; }

        public string company_sysid { get; set; }




    }

   
}
