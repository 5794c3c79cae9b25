using System;
using System.Text;

namespace WebApp.Web.Compilation.Runtime {
    /// <summary>
    /// Names resources by the URL-safe Base64 of the lower-cased UTF-8 relative path, so names are safe in a
    /// query string.
    /// </summary>
    public class EncodedNameProvider : IResourceNameProvider {
        public static readonly IResourceNameProvider Instance = new EncodedNameProvider();

        #region IResourceNameProvider Members
        public string GetName(string path) {
            path = RuntimeUtils.GetRelativePath(path).ToLower();
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(path)).Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// Malformed Base64 throws FormatException; the decoded path is re-checked to stay under
        /// the application root.
        /// </summary>
        public string GetPath(string name) {
            name = Encoding.UTF8.GetString(Convert.FromBase64String(name.Replace('-', '+').Replace('_', '/')));
            return RuntimeUtils.GetFullPath(name);
        }
        #endregion IResourceNameProvider Members
    }
}
