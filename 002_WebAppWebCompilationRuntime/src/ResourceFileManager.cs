/*
 * Holds the process-wide settings that ResourceFileHandler consults. These are the module whose
 * indexed resources are served, whether disk files may be used or preferred, how p query values
 * map to paths, and the extension-to-content-type mappings. Settings come from two configuration
 * sections read in the static constructor, or from a single explicit Init call. Before
 * initialization the handler sees external files allowed and no resources, so it acts as a plain
 * file server.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Specialized;
using System.Configuration;

namespace WebApp.Web.Compilation.Runtime {
    public sealed class ResourceFileManager {
        private ResourceFileManager() {}

        private static object _syncRoot = new object();

        /// <summary>
        /// Plain file requests are always named by relative path, whatever provider is configured,
        /// so index names must use that form to match them.
        /// </summary>
        public static readonly IResourceNameProvider FileRequestNameProvider = RelativePathNameProvider.Instance;
        
        private static bool _isInitialized = false;
        private static bool _allowExternalResources;
        private static bool _preferExternalResources;
        private static ResourceManager _resourceManager;
        private static IResourceNameProvider _nameProvider;
        private static DateTime _lastModified = DateTime.MinValue;
        private static string _defaultContentType = "application/octet-stream";
        private static StringDictionary _contentTypes;

        static ResourceFileManager() {
            NameValueCollection config = ConfigurationSettings.GetConfig("WebApp.Web.Compilation.Runtime.ResourceFileManager") as NameValueCollection;
            if (config != null) {
                string assembly = config["ResourceAssembly"];
                if (assembly != null) {
                    // Without a ResourceNameProvider setting, p values are decoded as relative
                    // paths too.
                    IResourceNameProvider nameProvider = FileRequestNameProvider;

                    string nameProviderType = config["ResourceNameProvider"];
                    if (nameProviderType != null && nameProviderType.Length != 0)
                        try {
                            // The type name is resolved with throwOnError. The type needs a public
                            // parameterless constructor and must implement IResourceNameProvider.
                            // Any failure is rethrown as ApplicationException, which surfaces as a
                            // TypeInitializationException on first use of the class.
                            nameProvider = (IResourceNameProvider)Activator.CreateInstance(Type.GetType(nameProviderType, true));
                        } catch(Exception ex) {
                            throw new ApplicationException("Invalid resource name provider: " + nameProviderType + ".", ex);
                        }

                    Init(
                        Assembly.Load(assembly),
                        String.Compare(config["AllowExternalResources"], "true", true) == 0,
                        String.Compare(config["PreferExternalResources"], "true", true) == 0,
                        nameProvider
                    );
                }
                // The assembly variable is reused for the default content type, which is read even
                // when no resource assembly is configured.
                assembly = config["DefaultContentType"];
                if (assembly != null)
                    DefaultContentType = assembly;
            }
            
            // Keys are matched against extensions with the dot removed, such as gif.
            config = ConfigurationSettings.GetConfig("WebApp.Web.Compilation.Runtime.ResourceFileManager.ContentTypes") as NameValueCollection;
            if (config != null)
                foreach (string extension in config.Keys)
                    ContentTypes[extension] = config[extension];
        }

        public static bool IsInitialized {
            get { return _isInitialized; }
        }

        public static bool AllowExternalResources {
            // True before initialization so plain files are still served; after Init it follows
            // the configured flag.
            get { return _isInitialized ? _allowExternalResources : true; }
        }

        public static bool PreferExternalResources {
            get { return _preferExternalResources; }
        }

        public static ResourceManager ResourceManager {
            get { return _resourceManager; }
        }

        public static IResourceNameProvider NameProvider {
            get { return _nameProvider; }
        }

        internal static DateTime LastModified {
            get { return _lastModified; }
        }

        public static string DefaultContentType {
            get { return _defaultContentType; }
            // Trimmed on set. An empty or whitespace value makes unmapped extensions return null,
            // and then no Content-Type is set.
            set { _defaultContentType = (value == null ? null : value.Trim()); }
        }

        public static StringDictionary ContentTypes {
            get {
                if (_contentTypes == null)
                    _contentTypes = new StringDictionary();
                return _contentTypes;
            }
        }

        /// <summary>
        /// Returns the trimmed mapping or the default, and turns empty results into null.
        /// StringDictionary compares keys case-insensitively, so GIF and gif share one entry.
        /// </summary>
        public static string GetContentType(string extension) {
            if (extension == null)
                return null;
            string ctype = ContentTypes[extension];
            if (ctype == null)
                ctype = DefaultContentType;
            else
                ctype = ctype.Trim();
            return (ctype != null && ctype.Length != 0) ? ctype : null;
        }

        public static string GetContentTypeByPath(string path) {
            if (path == null)
                return null;
            // Path.GetExtension gives ".gz" for a.tar.gz, which is cut to "gz". A path without an
            // extension looks up the empty key.
            string extension = Path.GetExtension(path);
            if (extension.Length > 0)
                extension = extension.Substring(1);
            return GetContentType(extension);
        }

        public static void Init(Assembly assembly, bool allowExternalResources, bool preferExternalResources, IResourceNameProvider nameProvider) {
            Init(ResourceManager.GetFirstModule(assembly), allowExternalResources, preferExternalResources, nameProvider);
        }

        /// <summary>
        /// Runs once only. Last-Modified for every served resource is fixed here to the module
        /// file's write time.
        /// </summary>
        public static void Init(Module module, bool allowExternalResources, bool preferExternalResources, IResourceNameProvider nameProvider) {
            if (module == null)
                throw new ArgumentNullException("module");
            if (nameProvider == null)
                throw new ArgumentNullException("nameProvider");

            lock (_syncRoot) {
                if (_isInitialized)
                    throw new InvalidOperationException("The resources has already been initialized.");

                _lastModified = File.GetLastWriteTime(module.FullyQualifiedName);
                _allowExternalResources = allowExternalResources;
                _preferExternalResources = preferExternalResources;
                _resourceManager = new ResourceManager(module);
                _nameProvider = nameProvider;
                _isInitialized = true;
            }
        }
    }
}
