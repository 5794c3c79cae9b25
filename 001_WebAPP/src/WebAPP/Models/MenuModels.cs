/*
 * Holds one menu entry as six strings naming a controller, an action, a page, a role, a type and a
 * login type, with no logic.
 */
using System.Web;

namespace WebApp.Models
{
    public class MenuModels
    {
        public string ControllerName { get; set; }
        public string ActionName { get; set; }
        public string RoleId { get; set; }
        public string PageName { get; set; }
        public string TypeSysid { get; set; }
        public string Logintype { get; set; }
    }
}
