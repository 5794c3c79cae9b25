/*
 * Keeps a running count of sessions in application state. The counter starts at 0 when the
 * application starts, rises by one as each session starts, and drops by one as each session ends.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebApp.OutWeb.ZJ_Forum
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            // This must run before any session starts, because the increment below casts the entry
            // to int and a missing entry would fail.
            Application["count"] = 0;
        }

        protected void Session_Start(object sender, EventArgs e)
        {
            // Lock makes the read, add and write one step, so two sessions starting together
            // cannot both read 5 and both write 6.
            Application.Lock();
            Application["count"] = ((int)Application["count"]) + 1;
            Application.UnLock();
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
        }

        protected void Application_Error(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Session_End is raised only for in-process session state, so under other modes the count
        /// only grows.
        /// </summary>
        protected void Session_End(object sender, EventArgs e)
        {
            Application.Lock();
            Application["count"] = ((int)Application["count"]) - 1;
            Application.UnLock();
        }

        protected void Application_End(object sender, EventArgs e)
        {
        }
    }
}
