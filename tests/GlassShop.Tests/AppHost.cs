using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;

namespace GlassShop.Tests;

/// <summary>
/// Serves the built app under /v/ (its base href) from its static web assets, as a browser gets
/// it, and opens pages in headless Chromium.
/// </summary>
public sealed class AppHost : IAsyncLifetime
{
    private WebApplication _app;

    public string BaseUrl { get; private set; }

    /// <summary>When set, the app's settings point it at this REST stand-in (and its label service).</summary>
    public string ApiUrl { get; set; }

    public async Task InitializeAsync()
    {
        // tests/GlassShop.Tests/bin/<Configuration>/net10.0 -> the app's own build of the same configuration.
        var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
        var configuration = bin.Parent!.Name;
        var repo = bin.Parent.Parent!.Parent!.Parent!.Parent!.FullName;
        var appDir = Path.Combine(repo, "001_WebAPP", "src", "WebAPP");
        var manifest = Path.Combine(appDir, "bin", configuration, "net10.0", "WebApp.staticwebassets.runtime.json");

        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            ApplicationName = "WebApp",
            ContentRootPath = appDir,
            WebRootPath = Path.Combine(appDir, "wwwroot"),
            EnvironmentName = "Development"
        });
        builder.WebHost.UseSetting(WebHostDefaults.StaticWebAssetsKey, manifest);
        builder.WebHost.UseStaticWebAssets();
        builder.WebHost.UseUrls("http://127.0.0.1:0");

        _app = builder.Build();
        _app.UsePathBase("/v");
        _app.Use(async (context, next) =>
        {
            if (ApiUrl is null || context.Request.Path != "/appsettings.json") { await next(); return; }
            await context.Response.WriteAsJsonAsync(new { ApiService = ApiUrl + "api/", ZplService = ApiUrl + "zpl/", FirebaseStorage = ApiUrl + "firebase/" });
        });
        _app.UseRouting();
        _app.UseStaticFiles(new StaticFileOptions { ServeUnknownFileTypes = true });
        _app.MapFallbackToFile("index.html");
        await _app.StartAsync();

        BaseUrl = _app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First() + "/v/";
    }

    public async Task DisposeAsync() => await _app.DisposeAsync();
}
