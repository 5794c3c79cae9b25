/*
 * Converts between physical paths, application-relative paths, virtual paths and compiled type
 * names. It uses the application's base paths, captured once in the static constructor. The public
 * conversions reject paths outside the application base.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Web;

namespace WebApp.Web.Compilation.Runtime {
    public class RuntimeUtils {
        public static readonly Assembly SystemWebAssembly;
        
        static RuntimeUtils() {
            SystemWebAssembly = typeof(System.Web.UI.Page).Assembly;

            applicationBasePath = HttpRuntime.AppDomainAppPath;
            // The trailing separator is dropped so relative paths start after one separator:
            // C:\site\ becomes C:\site, of length 7.
            if (applicationBasePath.Length > 0 && applicationBasePath[applicationBasePath.Length - 1] == Path.DirectorySeparatorChar)
                applicationBasePath = applicationBasePath.Substring(0, applicationBasePath.Length - 1);
            applicationBasePathLength = applicationBasePath.Length;

            applicationVirtualBasePath = HttpRuntime.AppDomainAppVirtualPath;
            // The virtual base always ends in a slash: /app becomes /app/, and / stays /.
            if (applicationVirtualBasePath[applicationVirtualBasePath.Length - 1] != '/')
                applicationVirtualBasePath += '/';
        }

        /// <summary>
        /// Example with base C:\site: C:\site\Admin\Menu.ascx is lowercased to admin\menu.ascx,
        /// giving namespace ASPX.admin and full name ASPX.admin.menu_ascx. A file in the root gets
        /// namespace ASPX. Only dots in the file name become underscores.
        /// </summary>
        public static void GetTypeName(string path, out string nameSpace, out string typeName, out string fullTypeName) {
            string relativePath = GetRelativePath(path).ToLower();
            int dirPos = relativePath.LastIndexOf(Path.DirectorySeparatorChar);
            if (dirPos < 0) {
                nameSpace = "ASPX";
                typeName = relativePath.Replace(".", "_");
            } else {
                nameSpace = "ASPX" + System.Type.Delimiter + relativePath.Substring(0, dirPos).Replace(Path.DirectorySeparatorChar, System.Type.Delimiter);
                typeName = relativePath.Substring(dirPos + 1).Replace(".", "_");
            }
            fullTypeName = nameSpace + System.Type.Delimiter + typeName;
        }
        
        private static string applicationBasePath;
        private static int applicationBasePathLength;
        private static string applicationVirtualBasePath;
        
        private static void CheckPath(string path) {
            if (path == null)
                throw new ArgumentNullException("path");
            // Matches the base case-insensitively and then requires a separator right after it, so
            // C:\site2\a is rejected even though it starts with C:\site.
            if (path.Length < applicationBasePathLength || string.Compare(path, 0, applicationBasePath, 0, applicationBasePathLength, true, System.Globalization.CultureInfo.InvariantCulture) != 0
                || (path.Length > applicationBasePathLength && path[applicationBasePathLength] != Path.DirectorySeparatorChar && path[applicationBasePathLength] != Path.AltDirectorySeparatorChar))
                throw new ArgumentOutOfRangeException("path", path, "The specified path does not belong to the current application.");
        }

        public static string GetRelativePath(string path) {
            CheckPath(path);
            // The base itself maps to the empty string; otherwise the base and one separator are
            // cut off.
            return path.Length <= applicationBasePathLength ? string.Empty : path.Substring(applicationBasePathLength + 1);
        }

        /// <summary>
        /// Same slicing without CheckPath, so callers must already pass a path under the base.
        /// </summary>
        internal static string InternalGetRelativePath(string path) {
            return path.Length <= applicationBasePathLength ? string.Empty : path.Substring(applicationBasePathLength + 1);
        }

        public static string GetFullPath(string relativePath) {
            // Normalizing before the check means that ..\ segments climbing out of the application
            // are rejected. A rooted argument replaces the base in Path.Combine and is checked the
            // same way.
            string path = Path.GetFullPath(Path.Combine(applicationBasePath, relativePath));
            CheckPath(path);
            return path;
        }

        public static string GetVirtualPath(string path) {
            // Example: with virtual base /app/, C:\site\img\a.gif becomes /app/img/a.gif.
            return applicationVirtualBasePath + GetRelativePath(path).Replace(Path.DirectorySeparatorChar, '/');
        }

        public static string GetFullVirtualPath(string relativePath) {
            if (relativePath == null)
                return applicationVirtualBasePath;
            else
                return applicationVirtualBasePath + relativePath.Replace('\\', '/');
        }

        private static int HResultFromLastError(int lastError) {
            if (lastError < 0)
                return lastError;
            else
                return (lastError & 0xffff) | 0x70000 | unchecked((int)0x80000000);
        }
    }
}
