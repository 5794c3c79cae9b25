using System;
using System.CodeDom;
using System.IO;
using Microsoft.CSharp;

namespace WebApp.Web.Compilation.Example
{
    /// <summary>
    /// Example: the code of a page "Default.aspx" (a Page that renders one line of text) goes through a
    /// CompilationUnit, whose GenerateCode writes it as source into the folder given on the command line.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();

            CodeTypeDeclaration page = new CodeTypeDeclaration("default_aspx");
            page.BaseTypes.Add(typeof(System.Web.UI.Page));
            CodeMemberMethod render = new CodeMemberMethod();
            render.Name = "Render";
            render.Attributes = MemberAttributes.Family | MemberAttributes.Override;
            render.Parameters.Add(new CodeParameterDeclarationExpression(typeof(System.Web.UI.HtmlTextWriter), "writer"));
            render.Statements.Add(new CodeMethodInvokeExpression(new CodeArgumentReferenceExpression("writer"), "Write", new CodePrimitiveExpression("Hello from a precompiled page")));
            page.Members.Add(render);
            CodeNamespace ns = new CodeNamespace("ASPX");
            ns.Types.Add(page);
            CodeCompileUnit code = new CodeCompileUnit();
            code.Namespaces.Add(ns);

            CompilationUnit unit = new CompilationUnit("/Default.aspx", Path.Combine(folder, "Default.aspx"), code, new CSharpCodeProvider(), null);
            unit.GenerateCode(folder);
            Console.WriteLine(Path.Combine(folder, CompilationUtils.GetCodeFileName(unit.Unit, unit.CodeProvider)));
            return 0;
        }
    }
}
