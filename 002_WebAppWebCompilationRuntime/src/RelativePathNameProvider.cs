/*
 * Names a file by its application-relative path with forward slashes, so C:\site\img\logo.gif
 * becomes img/logo.gif. GetPath reverses this and rejects results outside the application.
 */
using System;
using System.IO;

namespace WebApp.Web.Compilation.Runtime {
    public class RelativePathNameProvider : IResourceNameProvider {
        public static readonly IResourceNameProvider Instance = new RelativePathNameProvider();

        #region IResourceNameProvider Members
        public string GetName(string path) {
            return RuntimeUtils.GetRelativePath(path).Replace(Path.DirectorySeparatorChar, '/');
        }

        public string GetPath(string name) {
            return RuntimeUtils.GetFullPath(name.Replace('/', Path.DirectorySeparatorChar));
        }
        #endregion IResourceNameProvider Members
    }
}
