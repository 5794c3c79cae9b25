/*
 * Thin reflection helpers that always bind to both public and non-public members. Here they are
 * used to reach System.Web types such as SimpleTemplate and to call TemplateControl.LoadControl.
 * Each member helper funnels into InvokeMember with either the instance flag or the static flag
 * added.
 */
using System;
using System.Reflection;

namespace WebApp.Web.Compilation.Runtime {
    public sealed class Reflector {
        private Reflector() {}

        public static object CreateInstance(Assembly assembly, string name, params object[] parameters) {
            if (assembly == null)
                throw new ArgumentNullException("assembly");
            // Assembly.GetType returns null for an unknown name, and Activator.CreateInstance then
            // throws ArgumentNullException.
            return CreateInstance(assembly.GetType(name), parameters);
        }

        public static object CreateInstance(Type type, params object[] parameters) {
            // The default binder picks the constructor whose parameters match the argument types,
            // from both public and non-public instance constructors.
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, parameters, null);
        }

        public static object InvokeMethod(Type type, string name, object instance, params object[] parameters) {
            return InvokeMember(type, name, instance, BindingFlags.InvokeMethod | BindingFlags.Instance, parameters);
        }

        public static object GetProperty(Type type, string name, object instance) {
            return InvokeMember(type, name, instance, BindingFlags.GetProperty | BindingFlags.Instance, new object[0]);
        }

        public static object SetProperty(Type type, string name, object instance, object value) {
            return InvokeMember(type, name, instance, BindingFlags.SetProperty | BindingFlags.Instance, value);
        }

        public static object GetField(Type type, string name, object instance) {
            return InvokeMember(type, name, instance, BindingFlags.GetField | BindingFlags.Instance, new object[0]);
        }

        public static object SetField(Type type, string name, object instance, object value) {
            return InvokeMember(type, name, instance, BindingFlags.SetField | BindingFlags.Instance, value);
        }

        public static object InvokeStaticMethod(Type type, string name, params object[] parameters) {
            return InvokeMember(type, name, null, BindingFlags.InvokeMethod | BindingFlags.Static, parameters);
        }

        public static object InvokeMember(Type type, string name, object instance, BindingFlags flags, params object[] parameters) {
            // Public and NonPublic are always added, so callers pass only the member kind and
            // Instance or Static. GetProperty and GetField pass an empty array because they take
            // no arguments.
            return type.InvokeMember(name, BindingFlags.Public | BindingFlags.NonPublic | flags, null, instance, parameters);
        }
    }
}
