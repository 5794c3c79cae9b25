/*
 * Application lifecycle hooks: startup configures log4net from the XML configuration, logs the
 * start and, if a CacheServer setting exists, starts the cache client with that one server.
 * Shutdown logs and closes the cache, and unhandled errors are logged through the same logger.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using log4net;
using log4net.Config;



namespace Renravex.Fax
{
    public class Global : System.Web.HttpApplication
    {        
        protected void Application_Start(object sender, EventArgs e)
        {            
            log4net.Config.XmlConfigurator.Configure();            
            log.Info("Application_Start");                      

            string CacheServer = ConfigurationManager.AppSettings["CacheServer"];

            if (CacheServer != null)
            {
                // The single server goes into a one-element array; without the setting, Init is
                // skipped, yet Application_End still calls Close.
                string[] servers = { CacheServer };
                Renravex.Cache.ytCache.Init(servers);
            }
        }

        protected void Application_End(object sender, EventArgs e)
        {            
            log.Info("Application_End");            

            Renravex.Cache.ytCache.Close();
        }

        protected void Application_Error(object sender, EventArgs e)
        {
            // GetBaseException unwraps to the innermost exception, so the log shows the original
            // error rather than its wrapper.
            Exception exc = Server.GetLastError().GetBaseException();

            log.Info("Application_Error", exc);
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Static, so it exists before Application_Start runs; it writes to the logger named
        /// FileError.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("FileError");
    }
}
