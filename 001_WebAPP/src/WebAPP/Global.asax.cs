/*
 * HTTP module that subscribes to each request's AcquireRequestState event, which is raised once
 * session state is available, and reads the raw URL there.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace WebApp
{
    public class RouteModule : IHttpModule
    {
        public void Dispose()
        {
        }

        public void Init(HttpApplication context)
        {
            context.AcquireRequestState += new EventHandler(context_AcquireRequestState);
        }

        void context_AcquireRequestState(object sender, EventArgs e)
        {
            // The sender of this pipeline event is the HttpApplication handling the request.
            var app = sender as HttpApplication;
            var url = app.Request.RawUrl;
        }
    }

}
