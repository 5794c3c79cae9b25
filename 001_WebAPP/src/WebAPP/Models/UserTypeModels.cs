/*
 * Holds a Sysid and Name pair for a user type, with no logic.
 */
using System.Web;

namespace WebApp.Models
{
    public class UserTypeModels
    {
        public string Sysid { get; set; }
        public string Name { get; set; }
    }
}
