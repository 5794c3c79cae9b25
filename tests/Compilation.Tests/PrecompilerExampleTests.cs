/*
 * Runs the built precompiler example under mono with a new temporary folder, then requires exit
 * code 0, the printed path of the generated page source, and a page class in that file.
 */
using System.Diagnostics;
using Tests.Shared;
using Xunit;

namespace Compilation.Tests;

public class PrecompilerExampleTests
{
    [Fact]
    public void ExampleGeneratesThePageSourceThroughCompilationUnit()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var exe = Path.Combine(WebHost.RepoRoot, "003_WebAppWebCompilation/example/bin/Release/net48/WebApp.Web.Compilation.Example.exe");
        var p = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" \"{folder}\"") { RedirectStandardOutput = true })!;
        // Standard output is read to the end before WaitForExit, so the child never blocks on a
        // full output pipe while the test waits for it.
        var printed = p.StandardOutput.ReadToEnd().Trim();
        p.WaitForExit();

        Assert.Equal(0, p.ExitCode);
        Assert.Equal(Path.Combine(folder, "ASPX.default_aspx.cs"), printed);
        Assert.Contains("public class default_aspx : System.Web.UI.Page", File.ReadAllText(printed));
    }
}
