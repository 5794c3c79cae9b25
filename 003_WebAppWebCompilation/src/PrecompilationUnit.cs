using System;

namespace WebApp.Web.Compilation
{
    /// <summary>
    /// One page or control taken through precompilation: its paths and, when parsing failed, the error.
    /// </summary>
    public abstract class PrecompilationUnit
    {
        private readonly string _virtualPath;
        private readonly string _physicalPath;
        private readonly Exception _error;

        protected PrecompilationUnit(string virtualPath, string physicalPath)
        {
            _virtualPath = virtualPath;
            _physicalPath = physicalPath;
        }

        protected PrecompilationUnit(string virtualPath, string physicalPath, Exception error) : this(virtualPath, physicalPath)
        {
            _error = error;
        }

        public string VirtualPath
        {
            get { return _virtualPath; }
        }

        public string PhysicalPath
        {
            get { return _physicalPath; }
        }

        public Exception Error
        {
            get { return _error; }
        }

        public bool HasParseError
        {
            get { return _error != null; }
        }
    }
}
