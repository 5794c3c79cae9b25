/*
 * Serves static files over GET and HEAD, taking the content either from the native resources
 * indexed by ResourceFileManager or from disk. A request with a p query value names a resource
 * through the configured name provider. Otherwise the requested physical path is used and named
 * with the relative path provider. Resources are tried first unless external files are preferred,
 * disk files are tried only when allowed, and anything left unanswered gets 404.
 */
using System;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.UI;

namespace WebApp.Web.Compilation.Runtime {
    public class ResourceFileHandler : IHttpHandler {
        public ResourceFileHandler() {
        }
        
        #region IHttpHandler Members
        public void ProcessRequest(HttpContext context) {
            HttpResponse response = context.Response;
            try {
                bool get = context.Request.HttpMethod == "GET";
                bool head = context.Request.HttpMethod == "HEAD";
                // Other methods get 405 with an Allow header and no body.
                if (!get && !head) {
                    SetResponseHeaders(response, StatusCode.MethodNotAllowed);
                    response.AppendHeader("Allow", "GET, HEAD");
                    return;
                }
                string name = context.Request.QueryString["p"];
                string path;
                bool external;
                if (name != null && name.Length > 0) { // resource request or external file request
                    // A p value needs the resource index, so without initialization the answer is
                    // 404 at once.
                    if (!ResourceFileManager.IsInitialized) {
                        SetResponseHeaders(response, StatusCode.NotFound);
                        return;
                    }
                    path = ResourceFileManager.NameProvider.GetPath(name);
                    external = true;
                } else { // file request
                    path = context.Request.PhysicalPath;
                    name = ResourceFileManager.FileRequestNameProvider.GetName(path);
                    external = false;
                }
                
                bool resourceFirst = !ResourceFileManager.PreferExternalResources;
                
                // first try to send as resource
                if (resourceFirst && TrySendResource(response, name, path, get))
                    return;
                
                // then send an actual file
                if (ResourceFileManager.AllowExternalResources) {
                    FileInfo file = new FileInfo(path);
                    if (file.Exists) {
                        // A disk file found for a p request is not streamed; the client is
                        // redirected to its real URL. Redirect with endResponse true aborts the
                        // thread, which is why ThreadAbortException is rethrown below without
                        // touching the status.
                        if (external)
                            response.Redirect(RuntimeUtils.GetVirtualPath(path), true);
                        else {
                            SetResponseHeaders(response, ResourceFileManager.GetContentTypeByPath(path), file.Length, file.LastWriteTime);
                            // HEAD gets the same headers, Content-Length included, but no body.
                            if (get)
                                response.WriteFile(path, 0, file.Length);
                        }
                        return;
                    }

                    // external files preferred, but the file is missing, so try the resource now
                    if (!resourceFirst && TrySendResource(response, name, path, get))
                        return;
                }
                
                // otherwise send not found error
                SetResponseHeaders(response, StatusCode.NotFound);
            } catch (ThreadAbortException) {
                throw;
            } catch {
                try {
                    // Tries to set 500 before rethrowing. If headers were already flushed, setting
                    // the status throws HttpException, which is swallowed so the original
                    // exception still propagates.
                    SetResponseHeaders(response, StatusCode.ServerError);
                } catch (HttpException) {
                    // ignore if headers are already sent
                }
                throw;
            }
        }

        public bool IsReusable {
            get { return true; }
        }
        #endregion
        
        private enum StatusCode {
            OK = 200,
            NotFound = 404,
            MethodNotAllowed = 405,
            ServerError = 500
        }

        /// <summary>
        /// Returns false when the manager is uninitialized or the name is not in the index, which
        /// lets the caller fall back to disk. Last-Modified is the resource module's file time, so
        /// all resources share it.
        /// </summary>
        private static bool TrySendResource(HttpResponse response, string name, string path, bool get) {
            if (!ResourceFileManager.IsInitialized)
                return false;
            ResourceHandle handle = ResourceFileManager.ResourceManager.GetResourceHandle(name);
            if (handle == null)
                return false;
            SetResponseHeaders(response, ResourceFileManager.GetContentTypeByPath(path), handle.Size, ResourceFileManager.LastModified);
            if (get) {
                byte[] data = ResourceFileManager.ResourceManager.GetResource(handle);
                response.OutputStream.Write(data, 0, data.Length);
            }
            return true;
        }

        private static void SetResponseHeaders(HttpResponse response, StatusCode code) {
            response.StatusCode = (int)code;
        }

        private static void SetResponseHeaders(HttpResponse response, string contentType, long contentLength, DateTime lastModified) {
            response.StatusCode = (int)StatusCode.OK;
            // Charset is set only together with a content type; a null or empty type leaves the
            // response defaults in place.
            if (contentType != null && contentType.Length != 0) {
                response.ContentType = contentType;
                response.Charset = response.ContentEncoding.BodyName;
            }
            if (contentLength >= 0)
                response.AppendHeader("Content-Length", contentLength.ToString());
            response.Cache.SetCacheability(HttpCacheability.Public);
            // DateTime.MinValue stands for unknown, so no Last-Modified header is sent for it.
            if (lastModified > DateTime.MinValue)
                response.Cache.SetLastModified(lastModified);
        }
    }
}
