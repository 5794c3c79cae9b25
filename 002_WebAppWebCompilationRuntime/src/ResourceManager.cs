/*
 * Reads the native resources of one loaded module, either by numeric type and name or by string
 * name through an index stored in the module itself. The constructor resolves the module handle
 * and loads the index resource, whose entries map names to ids. A name lookup resolves the native
 * handle on first use and caches it. GetResource copies the bytes out of the locked resource on
 * every call.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Runtime.InteropServices;

namespace WebApp.Web.Compilation.Runtime {
    public class ResourceManager {
        /// <summary>
        /// Fixed type and name ids under which the index resource itself is stored.
        /// </summary>
        public const int IndexType = 0x2000;
        public const int IndexName = 0x1000;

        private IntPtr _moduleHandle;
        private Module _module;
        /// <summary>
        /// Stays null when the module has no index resource; name lookups then throw
        /// InvalidOperationException.
        /// </summary>
        private Hashtable _index;

        public Module Module {
            get { return _module; }
        }
        
        public ResourceManager(Assembly assembly) : this(GetFirstModule(assembly)) {
        }
        
        public ResourceManager(Module module) {
            if (module == null)
                throw new ArgumentNullException("module");
            _module = module;
            _moduleHandle = GetModuleHandle(module);
            LoadIndex();
        }
        
        private void LoadIndex() {
            ResourceHandle handle = GetResourceHandle(IndexType, IndexName);
            if (handle != null) {
                byte[] data = GetResource(handle);
                Stream stream = new MemoryStream(data, false);
                BinaryReader reader = new BinaryReader(stream);
                // Names are compared case-insensitively with the invariant culture, and a
                // duplicate name later in the stream replaces the earlier entry.
                _index = new Hashtable(System.Collections.CaseInsensitiveHashCodeProvider.DefaultInvariant, System.Collections.CaseInsensitiveComparer.DefaultInvariant);
                // Entries are packed back to back with no count, so reading stops at the end of
                // the data.
                while (stream.Position < stream.Length) {
                    ResourceEntry entry = ResourceEntry.Load(reader);
                    _index[entry.Name] = entry;
                }
            }
        }
        
        public ResourceHandle GetResourceHandle(string name) {
            if (_index == null)
                throw new InvalidOperationException("");
            ResourceEntry entry = (ResourceEntry)_index[name];
            if (entry == null)
                return null;
            else {
                // The resolved handle is stored in the entry, so later lookups skip the native
                // calls. An index entry without a matching resource is reported as
                // ResourceException rather than as null.
                if (entry.Handle == null) {
                    entry.Handle = GetResourceHandle(entry.ResourceType, entry.ResourceName);
                    if (entry.Handle == null)
                        throw new ResourceException("Resource entry exists, but the resource associated to it was not found.", _module, entry.ResourceType, entry.ResourceName);
                }
                return entry.Handle;
            }
        }
        
        public byte[] GetResource(string name) {
            ResourceHandle handle = GetResourceHandle(name);
            return handle == null ? null : GetResource(handle);
        }
        
        private static IntPtr GetModuleHandle(Module module) {
            if (module == null)
                throw new ArgumentNullException("module");
            // The module is found by its full file name, and a zero handle throws
            // ResourceException.
            IntPtr handle = UnsafeNativeMethods.GetModuleHandle(module.FullyQualifiedName);
            if (handle == IntPtr.Zero)
                throw new ResourceException("Unable to obtain module handle.", module);
            return handle;
        }
        
        public ResourceHandle GetResourceHandle(ushort resourceType, ushort resourceName) {
            IntPtr moduleHandle = _moduleHandle;
            // The native lookup takes the name before the type, and the ids are passed as
            // integer-valued pointers rather than strings.
            IntPtr resourceHandle = UnsafeNativeMethods.FindResource(moduleHandle, (IntPtr)resourceName, (IntPtr)resourceType);
            // Only a missing resource returns null; a failure in any later step throws
            // ResourceException.
            if (resourceHandle == IntPtr.Zero)
                return null;
            int resourceSize = UnsafeNativeMethods.SizeofResource(moduleHandle, resourceHandle);
            IntPtr loadedResourceHandle = UnsafeNativeMethods.LoadResource(moduleHandle, resourceHandle);
            if (loadedResourceHandle == IntPtr.Zero)
                throw new ResourceException("Unable to load resource.", _module, resourceType, resourceName);
            IntPtr lockedResourceHandle = UnsafeNativeMethods.LockResource(loadedResourceHandle);
            if (lockedResourceHandle == IntPtr.Zero)
                throw new ResourceException("Unable to lock resource.", _module, resourceType, resourceName);
            if (!UnsafeNativeMethods.IsValidResource(moduleHandle, lockedResourceHandle, resourceSize))
                throw new ResourceException("Invalid resource.", _module, resourceType, resourceName);
            return new ResourceHandle(lockedResourceHandle, resourceSize);
        }
        
        public byte[] GetResource(ResourceHandle handle) {
            if (handle == null)
                throw new ArgumentNullException("handle");
            // Each call allocates a fresh copy of Size bytes, so callers may change the array.
            byte[] data = new byte[handle.Size];
            Marshal.Copy(handle.Handle, data, 0, data.Length);
            return data;
        }

        internal static Module GetFirstModule(Assembly assembly) {
            if (assembly == null)
                throw new ArgumentNullException("assembly");
            // Resources are read only from the first loaded module.
            Module[] modules = assembly.GetLoadedModules();
            if (modules.Length == 0)
                throw new ArgumentException("The assembly contains no modules.", "assembly");
            return modules[0];
        }
    }
}
