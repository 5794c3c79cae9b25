/*
 * Sends HTTP requests to the running fax site and checks the answers: pages come back through the
 * compiled-page path, and script files come from disk with their content type, public caching and
 * a 404 when the file is absent.
 */
using Tests.Shared;
using Xunit;

namespace Compilation.Tests;

/// <summary>The fax site serves its pages through CompiledPageHandlerFactory and its scripts through ResourceFileHandler.</summary>
public class PrecompiledPageRuntimeTests
{
    private static readonly HttpClient Http = new() { BaseAddress = WebHost.Site("fax") };

    [Fact]
    public async Task PagesGoThroughTheFactoryAndFallBackToTheirMarkup()
    {
        Assert.Equal(200, (int)(await Http.GetAsync("Default.aspx")).StatusCode);
        var missing = await Http.GetAsync("NoSuchPage.aspx");
        // Only the body text is checked here, not the status: an unknown page must produce output
        // that names CompiledControlManager.LoadPage.
        Assert.Contains("CompiledControlManager.LoadPage", await missing.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task ScriptsComeFromDiskWithTheConfiguredContentType()
    {
        var script = await Http.GetAsync("Scripts/fax.js");
        Assert.Equal("application/javascript", script.Content.Headers.ContentType!.MediaType);
        // The null-forgiving operators make the test fail with an exception if the response has no
        // Content-Type or Cache-Control header.
        Assert.True(script.Headers.CacheControl!.Public);
        Assert.Equal(404, (int)(await Http.GetAsync("Scripts/none.js")).StatusCode);
    }
}
