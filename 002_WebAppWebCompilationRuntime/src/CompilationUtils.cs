/*
 * Maps physical file paths under the web application's root to relative paths, virtual URLs and
 * generated "ASPX" namespace and type names, and reads native string resources from a type's
 * module into a non-public System.Web string-resource object. The static constructor captures the
 * lowercased application root once, so every path operation depends on that root being set before
 * any method runs. Path methods share the rule that a path must start with that root. Reflection
 * helpers reach non-public constructors and members of System.Web types.
 */
using System;
using System.IO;
using System.Web;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace WebApp.Web.Compilation.Runtime {
    public class CompilationUtils {
        /// <summary>
        /// The assembly that contains System.Web.UI.Page; non-public types are looked up in it by
        /// name.
        /// </summary>
        public static readonly Assembly SystemWebAssembly;
        /// <summary>
        /// Lowercased application root, always ending in a directory separator, so prefix checks
        /// cannot match a sibling folder such as "c:\app2\" against "c:\app\".
        /// </summary>
        private static string applicationBasePath;
        private static int applicationBasePathLength;
        private static Type safeStringResource;

        /// <summary>
        /// The SafeStringResource lookup passes throwOnError true, so a missing type fails the type
        /// initializer and every later use of this class.
        /// </summary>
        static CompilationUtils() {
            SystemWebAssembly = typeof(System.Web.UI.Page).Assembly;
            applicationBasePath = HttpRuntime.AppDomainAppPath.ToLower();

            if (!applicationBasePath.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                applicationBasePath = applicationBasePath + Path.DirectorySeparatorChar;
            }

            applicationBasePathLength = applicationBasePath.Length;
            safeStringResource = SystemWebAssembly.GetType("System.Web.SafeStringResource", true, false);
        }

        /// <summary>
        /// The relative path is lowercased and split at its last separator. For example, root
        /// "c:\app\" and "C:\App\Sub\Default.aspx" give namespace "ASPX.sub", type "default_aspx"
        /// and full name "ASPX.sub.default_aspx". A file directly under the root gets namespace
        /// "ASPX".
        /// </summary>
        public static void GetTypeName(string path, out string nameSpace, out string typeName, out string fullTypeName) {
            string relativePath = GetRelativePath(path).ToLower();
            int lastSlash = relativePath.LastIndexOf(Path.DirectorySeparatorChar);

            if (lastSlash < 0) {
                nameSpace = "ASPX";
                typeName = relativePath.Replace(".", "_");
            }
            else {
                nameSpace = "ASPX" + Type.Delimiter + relativePath.Substring(0, lastSlash).Replace(Path.DirectorySeparatorChar, Type.Delimiter);
                typeName = relativePath.Substring(lastSlash + 1).Replace(".", "_");
            }

            fullTypeName = nameSpace + Type.Delimiter + typeName;
        }

        /// <summary>
        /// Runs the native lookup chain in order: module handle, find, size, load, lock. Each
        /// failure throws HttpException carrying an HRESULT built from the last Win32 error.
        /// </summary>
        public static object ReadStringResource(Type type, int resourcePtr) {
            IntPtr hmodule = UnsafeNativeMethods.GetModuleHandle(type.Module.FullyQualifiedName);

            if (hmodule == IntPtr.Zero) {
                throw new HttpException("Unable to obtain module handle for type " + type.FullName + ".", HResultFromLastError(Marshal.GetLastWin32Error()));
            }

            IntPtr ptr = UnsafeNativeMethods.FindResource(hmodule, (IntPtr)resourcePtr, (IntPtr)0xebb);

            if (ptr == IntPtr.Zero) {
                throw new HttpException("Unable to find resource named [" + (IntPtr)resourcePtr + "] for type " + type.FullName + ".", HResultFromLastError(Marshal.GetLastWin32Error()));
            }

            int length = UnsafeNativeMethods.SizeofResource(hmodule, ptr);
            IntPtr ptr3 = UnsafeNativeMethods.LoadResource(hmodule, ptr);

            if (ptr3 == IntPtr.Zero) {
                throw new HttpException("Unable to load resource named [" + (IntPtr)resourcePtr + "] for type " + type.FullName + ".", HResultFromLastError(Marshal.GetLastWin32Error()));
            }

            IntPtr data = UnsafeNativeMethods.LockResource(ptr3);

            if (data == IntPtr.Zero) {
                throw new HttpException("Unable to lock resource named [" + (IntPtr)resourcePtr + "] for type " + type.FullName + ".", HResultFromLastError(Marshal.GetLastWin32Error()));
            }

            // A resource that fails this check raises InvalidOperationException with no message.
            if (!UnsafeNativeMethods.IsValidResource(hmodule, data, length)) {
                throw new InvalidOperationException();
            }

            // Builds the object through its non-public constructor from the locked pointer and
            // byte length.
            return CreateInstance(safeStringResource, new object[] { data, length });
        }

        /// <summary>
        /// The comparison lowercases the path, so the prefix match ignores case.
        /// </summary>
        private static void CheckPath(string path) {
            if (!path.ToLower().StartsWith(applicationBasePath)) {
                throw new ArgumentOutOfRangeException("path", path, "The specified path does not belong to the current application.");
            }
        }

        public static string GetRelativePath(string path) {
            if (path == null) {
                throw new ArgumentNullException("path");
            }

            CheckPath(path);
            // Returns the remainder in its original case; GetTypeName lowercases it afterwards.
            return path.Substring(applicationBasePathLength);
        }

        /// <summary>
        /// Skips the null and root checks, so callers must pass a path already under the root; a
        /// path shorter than the root makes Substring throw.
        /// </summary>
        internal static string InternalGetRelativePath(string path) {
            return path.Substring(applicationBasePathLength);
        }

        /// <summary>
        /// A virtual root of "/site" and relative "sub\a.aspx" yield "/site/sub/a.aspx"; a root of
        /// "/" yields "/sub/a.aspx".
        /// </summary>
        public static string GetVirtualPath(string path) {
            if (HttpRuntime.AppDomainAppVirtualPath.EndsWith("/")) {
                return HttpRuntime.AppDomainAppVirtualPath + GetRelativePath(path).Replace(Path.DirectorySeparatorChar, '/');
            }

            return HttpRuntime.AppDomainAppVirtualPath + "/" + GetRelativePath(path).Replace(Path.DirectorySeparatorChar, '/');
        }

        /// <summary>
        /// Negative values are treated as HRESULTs already. Otherwise the low 16 bits get facility
        /// 7 and the failure bit, so error 5 becomes 0x80070005.
        /// </summary>
        private static int HResultFromLastError(int lastError) {
            if (lastError < 0) {
                return lastError;
            }

            return ((lastError & 0xFFFF) | (7 << 16) | unchecked((int)0x80000000));
        }

        /// <summary>
        /// Binds public and non-public instance constructors matching the argument types.
        /// </summary>
        internal static object CreateInstance(Type type, params object[] parameters) {
            return Activator.CreateInstance(type, (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance), null, parameters, null);
        }

        internal static object InvokeMethod(Type type, string name, object instance, params object[] parameters) {
            return InvokeMember(type, name, instance, (BindingFlags.Instance | BindingFlags.InvokeMethod), parameters);
        }

        /// <summary>
        /// Public and non-public visibility is always added to the caller's flags.
        /// </summary>
        private static object InvokeMember(Type type, string name, object instance, BindingFlags flags, params object[] parameters) {
            return type.InvokeMember(name, (BindingFlags.Public | BindingFlags.NonPublic) | flags, null, instance, parameters);
        }
    }
}
