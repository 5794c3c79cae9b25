/*
 * Holds a single ReturnUrl string as a plain view model with no logic.
 */
using System.Web;

namespace WebApp.Models
{
    public class ExternalLoginListViewModel
    {
        public string ReturnUrl { get; set; }
    }
}
