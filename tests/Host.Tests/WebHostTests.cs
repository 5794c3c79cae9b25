using Tests.Shared;
using Xunit;

namespace Host.Tests;

public class WebHostTests
{
    [Fact]
    public async Task EveryWebRootAnswersFromItsApplication()
    {
        WebHost.Start();
        using var http = new HttpClient();
        foreach (var (name, port) in WebHost.Sites)
        {
            var response = await http.GetAsync($"http://127.0.0.1:{port}/");
            Assert.True(response.Headers.Contains("X-AspNet-Version"), $"{name}: {(int)response.StatusCode} not from ASP.NET");
            Assert.True(response.Content.Headers.ContentType?.CharSet == "utf-8", $"{name}: {response.Content.Headers.ContentType} names not the pages' charset");
        }
    }
}
