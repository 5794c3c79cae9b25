/*
 * Serves pages, user controls and templates from types precompiled into one configured assembly,
 * and falls back to ASP.NET's own parsing when that is allowed. Until Init runs, every load method
 * passes the call straight to the standard TemplateControl or PageParser method. After Init,
 * RuntimeUtils.GetTypeName turns each physical path into a type name once, and the assembly is
 * searched for that type. The outcome goes into a shared cache, and later requests for the same
 * path reuse it. Init may run only once: either from the static constructor, when the
 * configuration section names an assembly, or from code before any load.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace WebApp.Web.Compilation.Runtime {
    public sealed class CompiledControlManager {
        private CompiledControlManager() {}
        /// <summary>
        /// Guards Init so that the _isInitiated check and the assignments happen as one step.
        /// </summary>
        private static object _syncRoot = new Object();
        private static Type _simpleTemplate;
        private static Type _templateControl;
        private static Type _safeStringResource;
        private static ResourceManager _resourceManager;
        private static bool _isInitiated = false;
        private static Assembly _assembly;
        private static bool _allowNonCompiledPages;
        private static bool _allowNonCompiledUserControls;
        /// <summary>
        /// Cache keyed by physical path, compared case-insensitively and shared by pages, controls
        /// and templates. No entry means the path has not been looked up yet. Type.Missing means no
        /// compiled type exists, so the standard loader is used. A Type is the compiled class. Two
        /// concurrent misses may both look up the type, but they store the same value.
        /// </summary>
        private static Hashtable controlTypes = Hashtable.Synchronized(new Hashtable(50, StringComparer.InvariantCultureIgnoreCase));

        static CompiledControlManager() {
            // A nested System.Web type reached by name; throwOnError true makes a missing type
            // fail the static constructor.
            _simpleTemplate = RuntimeUtils.SystemWebAssembly.GetType("System.Web.UI.TemplateControl+SimpleTemplate", true, false);
            _templateControl = typeof(TemplateControl);

            // A missing flag compares unequal to "true", so both fallbacks default to off. An
            // absent Assembly key leaves the manager uninitiated.
            NameValueCollection config = ConfigurationSettings.GetConfig("WebApp.Web.Compilation.Runtime.CompiledControlManager") as NameValueCollection;
            if (config != null) {
                string assembly = config["Assembly"];
                if (assembly != null)
                    Init(Assembly.Load(assembly), String.Compare(config["AllowNonCompiledPages"], "true", true) == 0, String.Compare(config["AllowNonCompiledUserControls"], "true", true) == 0);
            }
        }

        public static bool IsInitiated {
            get { return _isInitiated; }
        }

        public static Assembly Assembly {
            get { return _assembly; }
        }

        public static bool AllowNonCompiledPages {
            get { return _allowNonCompiledPages; }
        }

        public static bool AllowNonCompiledUserControls {
            get { return _allowNonCompiledUserControls; }
        }

        /// <summary>
        /// A second call throws InvalidOperationException, so configuration-driven and code-driven
        /// initialization cannot both happen.
        /// </summary>
        public static void Init(Assembly assembly, bool allowNonCompiledPages, bool allowNonCompiledUserControls) {
            lock (_syncRoot) {
                if (_isInitiated)
                    throw new InvalidOperationException("Serving of compiled pages and user controls is already initiated.");
                if (assembly == null)
                    throw new ArgumentNullException("assembly");

                _assembly = assembly;
                _allowNonCompiledPages = allowNonCompiledPages;
                _allowNonCompiledUserControls = allowNonCompiledUserControls;

                // Creating the ResourceManager resolves the module handle and reads its index; if
                // that throws, _isInitiated stays false.
                _resourceManager = new ResourceManager(assembly);
                _safeStringResource = RuntimeUtils.SystemWebAssembly.GetType("System.Web.SafeStringResource", true, false);

                _isInitiated = true;
            }
        }

        /// <summary>
        /// Returns null rather than throwing when the assembly lacks the type, and a path outside
        /// the application makes GetTypeName throw ArgumentOutOfRangeException. Example: with base
        /// C:\site, C:\site\Default.aspx is looked up case-sensitively as ASPX.default_aspx.
        /// </summary>
        public static Type GetCompiledType(Assembly assembly, string physicalPath) {
            if (assembly == null)
                throw new ArgumentNullException("assembly");

            string nameSpace, typeName, fullTypeName;
            RuntimeUtils.GetTypeName(physicalPath, out nameSpace, out typeName, out fullTypeName);

            return assembly.GetType(fullTypeName, false, false);
        }

        /// <summary>
        /// Wraps the compiled control type in a SimpleTemplate. Without a compiled type it uses
        /// control.LoadTemplate if non-compiled user controls are allowed, and otherwise throws
        /// FileNotFoundException with the physical path.
        /// </summary>
        public static ITemplate LoadTemplate(TemplateControl control, string virtualPath) {
            if (control == null)
                throw new ArgumentNullException("control");
            if (!_isInitiated)
                return control.LoadTemplate(virtualPath);
            else {
                string physicalPath = control.Page.MapPath(virtualPath);
                object typeObject = controlTypes[physicalPath];
                if (typeObject == Type.Missing)
                    return control.LoadTemplate(virtualPath);
                else if (typeObject == null) {
                    Type controlType = GetCompiledType(_assembly, physicalPath);
                    if (controlType == null) {
                        if (_allowNonCompiledUserControls) {
                            ITemplate template = control.LoadTemplate(virtualPath);
                            // Cached only after the standard load returns, so a load that fails is
                            // retried on the next request.
                            controlTypes[physicalPath] = Type.Missing;
                            return template;
                        } else
                            throw new FileNotFoundException(physicalPath);
                    } else {
                        // The compiled type is the SimpleTemplate constructor argument, and
                        // Reflector lets non-public constructors bind.
                        ITemplate template = (ITemplate)Reflector.CreateInstance(_simpleTemplate, controlType);
                        controlTypes[physicalPath] = controlType;
                        return template;
                    }
                } else
                    return (ITemplate)Reflector.CreateInstance(_simpleTemplate, (Type)typeObject);
            }
        }

        /// <summary>
        /// Creates the compiled control through TemplateControl's LoadControl overload that takes a
        /// Type, invoked by reflection on control.
        /// </summary>
        public static Control LoadControl(TemplateControl control, string virtualPath) {
            if (control == null)
                throw new ArgumentNullException("control");
            if (!_isInitiated)
                return control.LoadControl(virtualPath);
            else {
                string physicalPath = control.Page.MapPath(virtualPath);
                object typeObject = controlTypes[physicalPath];
                if (typeObject == Type.Missing)
                    return control.LoadControl(virtualPath);
                else {
                    if (typeObject == null) {
                        Type controlType = GetCompiledType(_assembly, physicalPath);
                        if (controlType == null) {
                            if (_allowNonCompiledUserControls) {
                                Control controlInstance = control.LoadControl(virtualPath);
                                controlTypes[physicalPath] = Type.Missing;
                                return controlInstance;
                            } else
                                throw new FileNotFoundException(physicalPath);
                        } else {
                            Control controlInstance = (Control)Reflector.InvokeMethod(_templateControl, "LoadControl", control, controlType);
                            controlTypes[physicalPath] = controlType;
                            return controlInstance;
                        }
                    } else
                        return (Control)Reflector.InvokeMethod(_templateControl, "LoadControl", control, (Type)typeObject);
                }
            }
        }

        /// <summary>
        /// Same resolution as the two-argument overload, but the virtual path is mapped through the
        /// given page instead of control.Page, so a control whose Page is not yet set can still
        /// load children.
        /// </summary>
        public static Control LoadControl(TemplateControl control, string virtualPath, Page page) {
            if (control == null)
                throw new ArgumentNullException("control");
            if (!_isInitiated)
                return control.LoadControl(virtualPath);
            else {
                string physicalPath = page.MapPath(virtualPath);
                object typeObject = controlTypes[physicalPath];
                if (typeObject == Type.Missing)
                    return control.LoadControl(virtualPath);
                else {
                    if (typeObject == null) {
                        Type controlType = GetCompiledType(_assembly, physicalPath);
                        if (controlType == null) {
                            if (_allowNonCompiledUserControls) {
                                Control controlInstance = control.LoadControl(virtualPath);
                                controlTypes[physicalPath] = Type.Missing;
                                return controlInstance;
                            } else
                                throw new FileNotFoundException(physicalPath);
                        } else {
                            Control controlInstance = (Control)Reflector.InvokeMethod(_templateControl, "LoadControl", control, controlType);
                            controlTypes[physicalPath] = controlType;
                            return controlInstance;
                        }
                    } else
                        return (Control)Reflector.InvokeMethod(_templateControl, "LoadControl", control, (Type)typeObject);
                }
            }
        }

        /// <summary>
        /// Keyed by the translated physical path and governed by the page flag, not the
        /// user-control one. A compiled page class needs a public parameterless constructor and
        /// gets a fresh instance on every request.
        /// </summary>
        public static IHttpHandler LoadPage(HttpContext context, string requestType, string url, string pathTranslated) {
            if (!_isInitiated)
                return PageParser.GetCompiledPageInstance(url, pathTranslated, context);
            else {
                object typeObject = controlTypes[pathTranslated];
                if (typeObject == Type.Missing)
                    return PageParser.GetCompiledPageInstance(url, pathTranslated, context);
                else if (typeObject == null) {
                    Type pageType = GetCompiledType(_assembly, pathTranslated);
                    if (pageType == null) {
                        if (_allowNonCompiledPages) {
                            IHttpHandler handler = PageParser.GetCompiledPageInstance(url, pathTranslated, context);
                            controlTypes[pathTranslated] = Type.Missing;
                            return handler;
                        } else
                            throw new FileNotFoundException(pathTranslated);
                    } else {
                        IHttpHandler handler = (IHttpHandler)Activator.CreateInstance(pageType);
                        controlTypes[pathTranslated] = pageType;
                        return handler;
                    }
                } else
                    return (IHttpHandler)Activator.CreateInstance((Type)typeObject);
            }
        }

        /// <summary>
        /// Requires Init. Looks up the native resource by numeric type and name in the configured
        /// assembly, then wraps its pointer and size in a SafeStringResource instance. The ids are
        /// narrowed to ushort to match GetResourceHandle.
        /// </summary>
        public static object ReadStringResource(Type type, int resourceType, int resourceName) {
            if (!_isInitiated)
                throw new InvalidOperationException("Serving of compiled pages and user controls is not initiated.");
            ResourceHandle resourceHandle = _resourceManager.GetResourceHandle((ushort)resourceType, (ushort)resourceName);
            return Reflector.CreateInstance(_safeStringResource, resourceHandle.Handle, resourceHandle.Size);
        }
    }
}
