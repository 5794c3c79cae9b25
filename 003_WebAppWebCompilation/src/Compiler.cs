/*
 * Holds the result of processing one page: either a CodeDOM compile unit, its provider and an
 * optional temporary resource file path, or a parse error passed to the base class. The public
 * accessors throw InvalidOperationException when HasParseError is set, so callers must check it
 * first. GenerateCode writes source into a folder under a name built by
 * CompilationUtils.GetCodeFileName and copies the resource beside it. DeleteResource removes the
 * temporary resource and clears the path, so later HasResource is false and GenerateCode skips the
 * copy.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Resources;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;

namespace WebApp.Web.Compilation
{
    public class CompilationUnit : PrecompilationUnit
    {
        private CodeCompileUnit _unit;
        private CodeDomProvider _codeProvider;
        private string _resourcePath;

        internal bool IsResourceProcessed;

        /// <devdoc>
        /// Gets the code generated during the compilation.
        /// </devdoc>
        public CodeCompileUnit Unit
        {
            get
            {
                if (HasParseError)
                {
                    throw new InvalidOperationException("There is parse error so value is not available.");
                }

                return _unit;
            }
        }

        /// <devdoc>
        /// Gets the code generator used during the compilation.
        /// </devdoc>
        public CodeDomProvider CodeProvider
        {
            get
            {
                if (HasParseError)
                {
                    throw new InvalidOperationException("There is parse error so value is not available.");
                }

                return _codeProvider;
            }
        }

        /// <summary>
        /// Success case; a null resourcePath means the page has no resource, which HasResource
        /// reports as false.
        /// </summary>
        internal CompilationUnit(string virtualPath, string physicalPath, CodeCompileUnit unit, CodeDomProvider codeProvider, string resourcePath) : base(virtualPath, physicalPath)
        {
            _unit = unit;
            _codeProvider = codeProvider;
            _resourcePath = resourcePath;
        }

        /// <summary>
        /// Failure case; all three fields stay null, and the accessors throw instead of returning
        /// them.
        /// </summary>
        internal CompilationUnit(string virtualPath, string physicalPath, Exception error) : base(virtualPath, physicalPath, error)
        {
        }

        public string ResourcePath
        {
            get
            {
                if (HasParseError)
                {
                    throw new InvalidOperationException("There is parse error so value is not available.");
                }

                return _resourcePath;
            }
        }

        public bool HasResource
        {
            get
            {
                if (HasParseError)
                {
                    throw new InvalidOperationException("There is parse error so value is not available.");
                }

                return _resourcePath != null;
            }
        }

        /// <devdoc>
        /// Generates the source and optionally the resource files.
        /// </devdoc>
        public void GenerateCode(string path)
        {
            // The file name comes from the first namespace and type, e.g. namespace "ASP", type
            // "Default_aspx" and extension "cs" give "ASP.Default_aspx.cs"; a unit without a
            // namespace or type makes this throw ArgumentException before any file is created.
            string codePath = Path.Combine(path, CompilationUtils.GetCodeFileName(Unit, CodeProvider));

            using (StreamWriter writer = File.CreateText(codePath))
            {
                ICodeGenerator codeGenerator = CodeProvider.CreateGenerator();
                CodeGeneratorOptions options = new CodeGeneratorOptions();
                options.BlankLinesBetweenMembers = true;
                options.BracingStyle = "C";
                codeGenerator.GenerateCodeFromCompileUnit(Unit, writer, options);
            }

            if (ResourcePath != null)
            {
                // The resource is copied, overwriting any earlier copy, and takes the full source
                // name plus ".res"; the temporary original remains until DeleteResource is called.
                File.Copy(ResourcePath, codePath + ".res", true);
            }
        }

        /// <devdoc>
        /// Deletes the temporary resource file.
        /// </devdoc>
        public void DeleteResource()
        {
            // Reads the field rather than the property, so this works on a unit with a parse error
            // without throwing; a second call does nothing.
            if (_resourcePath != null)
            {
                File.Delete(_resourcePath);
                _resourcePath = null;
            }
        }

    }

    public sealed class CompilationUtils
    {
        /// <summary>
        /// The private constructor blocks instances; the class has only static members.
        /// </summary>
        private CompilationUtils()
        {
        }

        /// <devdoc>
        /// Fixes the path to get the source file name.
        /// </devdoc>
        public static string GetCodeFileName(CodeCompileUnit unit, CodeDomProvider codeProvider)
        {
            if (unit == null)
            {
                throw new ArgumentNullException("unit");
            }

            if (codeProvider == null)
            {
                throw new ArgumentNullException("codeProvider");
            }

            // Any further namespaces or types are ignored when naming the file.
            if (unit.Namespaces.Count == 0 || unit.Namespaces[0].Types.Count == 0)
            {
                throw new ArgumentException("The unit must contain at least one namespace and type.", "unit");
            }

            CodeNamespace codeNamespace = unit.Namespaces[0];
            // Type.Delimiter is '.', and FileExtension is used as given, so a provider extension
            // without a leading dot yields a single dot before it.
            return codeNamespace.Name + Type.Delimiter + codeNamespace.Types[0].Name + "." + codeProvider.FileExtension;
        }

        /// <devdoc>
        /// Gets whether an assembly file was automatically generated by ASP.NET.
        /// </devdoc>
        public static bool IsAutoGeneratedAssembly(string path)
        {
            // Removing extension
            path = Path.GetFileNameWithoutExtension(path);

            // Generated names have length 8 (not counting the extension) and
            // are never "mscorlib"
            if (path.Length == 8 && path != "mscorlib")
            {
                // Generated names contain no upper case letters
                foreach (char c in path)
                {
                    // Any upper case letter rejects the name; digits and lower case letters are
                    // allowed, so "ab12cd34.dll" returns true while "Ab12cd34.dll" returns false.
                    if (Char.IsUpper(c))
                    {
                        return false;
                    }
                }
                return true;
            }

            // Names of any length other than eight, and "mscorlib", end here as not generated.
            return false;
        }
    }
}
