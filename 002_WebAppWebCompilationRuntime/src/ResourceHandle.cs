/*
 * Pointer to a loaded native resource's bytes and their size. Two handles are equal, and hash
 * alike, when their pointers match, whatever their sizes.
 */
using System;

namespace WebApp.Web.Compilation.Runtime {
    public class ResourceHandle {
        internal readonly IntPtr Handle;
        public readonly int Size;

        internal ResourceHandle(IntPtr handle, int size) {
            Handle = handle;
            Size = size;
        }

        public override int GetHashCode() {
            return Handle.GetHashCode();
        }

        public override bool Equals(object obj) {
            ResourceHandle rh = obj as ResourceHandle;
            return (rh != null && Handle == rh.Handle);
        }
    }
}
