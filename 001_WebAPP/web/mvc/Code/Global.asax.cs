using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace WebApp
{
    /// <summary>Starts the MVC part: the default route opens on Login.</summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Login", action = "Index", id = UrlParameter.Optional });
        }
    }
}
