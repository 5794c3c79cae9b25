/*
 * Exception for native resource failures. The message has the module appended and, when given, the
 * resource type and name. The IntPtr overload prints the raw handle value instead of a file name.
 */
using System;
using System.Reflection;

namespace WebApp.Web.Compilation.Runtime {
    public class ResourceException : ApplicationException {
        public ResourceException() {
        }
        
        public ResourceException(string message, Module module) : base(message + " Module: " + module.FullyQualifiedName) {
        }
        
        public ResourceException(string message, Module module, object resourceType, object resourceName) : base(message + string.Format(" Module: {0}, Resource type: {1}, Resource name: {2}", module.FullyQualifiedName, resourceType, resourceName)) {
        }

        public ResourceException(string message, IntPtr module, object resourceType, object resourceName) : base(message + string.Format(" Module: {0}, Resource type: {1}, Resource name: {2}", module, resourceType, resourceName)) {
        }
    }
}
