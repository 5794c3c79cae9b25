using System.Diagnostics;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GlassShop.Tests;

/// <summary>
/// One headless Chromium page driven over the DevTools protocol: navigate, run script in the page,
/// wait for a condition. Console errors (where Blazor reports a crash) are collected.
/// </summary>
public sealed class Browser : IAsyncDisposable
{
    private readonly Process _chromium;
    private readonly DirectoryInfo _profile;
    private readonly ClientWebSocket _socket = new();
    private int _id;
    public List<string> Errors { get; } = [];

    private Browser(Process chromium, DirectoryInfo profile) => (_chromium, _profile) = (chromium, profile);

    public static async Task<Browser> OpenAsync()
    {
        var profile = Directory.CreateTempSubdirectory("chromium-");
        var start = new ProcessStartInfo("chromium") { RedirectStandardError = true, RedirectStandardOutput = true };
        foreach (var arg in new[] { "--headless", "--no-sandbox", "--disable-gpu", "--disable-background-networking", "--no-first-run",
                     "--disable-sync", "--remote-debugging-port=0", $"--user-data-dir={profile.FullName}", "--window-size=1400,1000", "about:blank" })
            start.ArgumentList.Add(arg);
        var browser = new Browser(Process.Start(start)!, profile);
        _ = browser._chromium.StandardOutput.ReadToEndAsync();
        string line;
        while ((line = await browser._chromium.StandardError.ReadLineAsync()) is not null && !line.Contains("ws://")) { }
        _ = browser._chromium.StandardError.ReadToEndAsync();
        var port = new Uri(line![line.IndexOf("ws://")..]).Port;
        using var http = new HttpClient();
        var pages = JsonNode.Parse(await http.GetStringAsync($"http://127.0.0.1:{port}/json/list"))!.AsArray();
        var page = pages.First(i => (string)i!["type"] == "page")!;
        await browser._socket.ConnectAsync(new Uri((string)page["webSocketDebuggerUrl"]!), default);
        await browser.SendAsync("Runtime.enable");
        await browser.SendAsync("Page.enable");
        return browser;
    }

    private async Task<JsonNode> SendAsync(string method, JsonObject parameters = null)
    {
        var id = ++_id;
        var message = new JsonObject { ["id"] = id, ["method"] = method, ["params"] = parameters ?? [] };
        await _socket.SendAsync(Encoding.UTF8.GetBytes(message.ToJsonString()), WebSocketMessageType.Text, true, default);
        var buffer = new byte[1 << 16];
        while (true)
        {
            using var text = new MemoryStream();
            WebSocketReceiveResult result;
            do
            {
                result = await _socket.ReceiveAsync(buffer, default);
                text.Write(buffer, 0, result.Count);
            } while (!result.EndOfMessage);
            var answer = JsonNode.Parse(text.ToArray())!;
            if ((string)answer["method"] is "Runtime.exceptionThrown" or "Runtime.consoleAPICalled" && (string)answer["params"]?["type"] is null or "error")
                Errors.Add(answer["params"]!.ToJsonString()[..Math.Min(600, answer["params"]!.ToJsonString().Length)]);
            if ((int?)answer["id"] == id)
                return answer["result"];
        }
    }

    public async Task GoAsync(string url) => await SendAsync("Page.navigate", new JsonObject { ["url"] = url });

    /// <summary>Runs the script (awaited when it gives a promise) and answers its value as JSON.</summary>
    public async Task<JsonNode> EvalAsync(string script)
    {
        var result = await SendAsync("Runtime.evaluate", new JsonObject { ["expression"] = script, ["awaitPromise"] = true, ["returnByValue"] = true });
        if (result?["exceptionDetails"] is { } error) throw new InvalidOperationException(error.ToJsonString());
        return result?["result"]?["value"];
    }

    /// <summary>Waits until the script gives a truthy value and answers it.</summary>
    public async Task<JsonNode> WaitAsync(string script, int seconds = 60)
    {
        var until = DateTime.UtcNow.AddSeconds(seconds);
        while (true)
        {
            try
            {
                var value = await EvalAsync(script);
                if (value is not null && value.ToJsonString() is not ("false" or "\"\"" or "0")) return value;
            }
            catch (InvalidOperationException) when (DateTime.UtcNow < until) { }
            if (DateTime.UtcNow > until) throw new TimeoutException(script + "\n" + await EvalAsync("location.href + document.body.outerHTML.slice(0, 3000)") + "\n" + string.Join("\n", Errors.Take(3)));
            await Task.Delay(250);
        }
    }

    public async ValueTask DisposeAsync()
    {
        _socket.Dispose();
        _chromium.Kill(true);
        await _chromium.WaitForExitAsync();
        _profile.Delete(true);
    }
}
