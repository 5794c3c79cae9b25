/*
 * Declares Win32 entry points for reading a resource embedded in a loaded module, plus a validity
 * check exported by aspnet_isapi.dll. The calls chain in order: a module handle goes to
 * FindResource, its result goes to SizeofResource and LoadResource, and LockResource turns the
 * loaded handle into a pointer.
 */
namespace WebApp.Web.Compilation.Runtime
{
    using System.Runtime.InteropServices;
    using System;

    /// <summary>
    /// Suppressing the unmanaged-code security check avoids a permission stack walk on each call,
    /// and the class is kept hidden from COM.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurityAttribute(), System.Runtime.InteropServices.ComVisible(false)]
    internal sealed class UnsafeNativeMethods
    {
        // CLR resource APIs
        [DllImport("kernel32.dll", CharSet=CharSet.Unicode)]
        internal extern static IntPtr GetModuleHandle(String moduleName);

        /// <summary>
        /// SetLastError lets callers read the failure code through Marshal.GetLastWin32Error when a
        /// null handle comes back.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError=true, CharSet=CharSet.Unicode)]
        internal extern static IntPtr FindResource(IntPtr hModule, IntPtr lpName, IntPtr lpType);

        [DllImport("kernel32.dll", SetLastError=true, CharSet=CharSet.Unicode)]
        internal extern static int SizeofResource(IntPtr hModule, IntPtr hResInfo);

        [DllImport("kernel32.dll", SetLastError=true, CharSet=CharSet.Unicode)]
        internal extern static IntPtr LoadResource(IntPtr hModule, IntPtr hResInfo);

        [DllImport("kernel32.dll", SetLastError=true, CharSet=CharSet.Unicode)]
        internal extern static IntPtr LockResource(IntPtr hResData);

        [DllImport("aspnet_isapi.dll", SetLastError=true)]
        internal extern static bool IsValidResource(IntPtr hModule, IntPtr ip, int size);

        /// <summary>
        /// A private constructor blocks instances, so only the static externs are used.
        /// </summary>
        private UnsafeNativeMethods()
        {
        }
    }
}
