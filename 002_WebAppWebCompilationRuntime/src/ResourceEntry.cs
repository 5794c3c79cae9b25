/*
 * One record of a module's resource index: the native resource type and name ids plus the lookup
 * name. Save and Load must keep the same field order, two ushorts and then a length-prefixed
 * string. Load rejects an empty name through the constructor.
 */
using System;
using System.IO;

namespace WebApp.Web.Compilation.Runtime {
    public class ResourceEntry {
        public readonly ushort ResourceType;
        public readonly ushort ResourceName;
        public readonly string Name;
        /// <summary>
        /// ResourceManager fills this lazily the first time the entry is looked up.
        /// </summary>
        internal ResourceHandle Handle;

        public ResourceEntry(string uniqueName, ushort type, ushort name) {
            if (uniqueName == null || uniqueName.Length == 0)
                throw new ArgumentNullException("uniqueName");
            ResourceType = type;
            ResourceName = name;
            Name = uniqueName;
        }
        
        public void Save(BinaryWriter writer) {
            writer.Write(ResourceType);
            writer.Write(ResourceName);
            writer.Write(Name);
        }
        
        public static ResourceEntry Load(BinaryReader reader) {
            ushort type = reader.ReadUInt16();
            ushort name = reader.ReadUInt16();
            string uniqueName = reader.ReadString();
            return new ResourceEntry(uniqueName, type, name);
        }
    }
}
