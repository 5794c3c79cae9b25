/*
 * Sends every page request to CompiledControlManager.LoadPage to choose between compiled and
 * parsed pages; releasing a handler does nothing.
 */
using System.Web;
using System.Web.UI;

namespace WebApp.Web.Compilation.Runtime {
    public class CompiledPageHandlerFactory : IHttpHandlerFactory {
        #region IHttpHandlerFactory Members
        public void ReleaseHandler(IHttpHandler handler) {
        }

        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated) {
            return CompiledControlManager.LoadPage(context, requestType, url, pathTranslated);
        }
        #endregion
    }
}
