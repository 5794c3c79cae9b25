using System.Diagnostics;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;

namespace Tests.Shared;

/// <summary>A headless Chromium driven over its DevTools socket: runs script in the open page, waits for a condition.</summary>
public sealed class Chromium : IDisposable
{
    private readonly Process process;
    /// <summary>
    /// One throwaway profile per browser, removed in Dispose.
    /// </summary>
    private readonly DirectoryInfo profile = Directory.CreateTempSubdirectory("chromium-");
    private readonly ClientWebSocket socket = new();
    private int id, port;

    private Chromium(string url)
    {
        var start = new ProcessStartInfo("chromium") { RedirectStandardError = true, RedirectStandardOutput = true };
        foreach (var a in new[] { "--headless", "--no-sandbox", "--disable-gpu", "--no-first-run", "--disable-popup-blocking", "--remote-debugging-port=0", "--window-size=1400,1000", "--user-data-dir=" + profile.FullName, url })
            start.ArgumentList.Add(a);
        process = Process.Start(start)!;
    }

    public static async Task<Chromium> Open(string url)
    {
        var c = new Chromium(url);
        string? line;
        while ((line = await c.process.StandardError.ReadLineAsync()) != null && !line.Contains("ws://")) { }
        // Keeps draining stderr so the browser never blocks on a full pipe.
        _ = c.process.StandardError.ReadToEndAsync();
        // Only the port is taken. The page's own socket address comes from /json/list.
        c.port = new Uri(line![line.IndexOf("ws://")..]).Port;
        var page = (await c.Pages()).First();
        await c.socket.ConnectAsync(new Uri((string)page["webSocketDebuggerUrl"]!), default);
        return c;
    }

    /// <summary>The open pages (tabs).</summary>
    public async Task<List<JsonNode>> Pages()
    {
        using var http = new HttpClient();
        return JsonNode.Parse(await http.GetStringAsync($"http://127.0.0.1:{port}/json/list"))!.AsArray().Where(t => (string)t!["type"]! == "page").ToList()!;
    }

    /// <summary>Sends one DevTools command to the page and returns its result (null when the page answers with an error).</summary>
    public async Task<JsonNode?> Send(string method, JsonObject parameters)
    {
        // Each command gets a new id; replies with any other id, including events, are skipped.
        var n = ++id;
        var message = new JsonObject { ["id"] = n, ["method"] = method, ["params"] = parameters };
        await socket.SendAsync(Encoding.UTF8.GetBytes(message.ToJsonString()), WebSocketMessageType.Text, true, default);
        // Messages longer than 1 MiB are assembled over several receives.
        var buffer = new byte[1 << 20];
        while (true)
        {
            using var data = new MemoryStream();
            WebSocketReceiveResult part;
            do { part = await socket.ReceiveAsync(buffer, default); data.Write(buffer, 0, part.Count); } while (!part.EndOfMessage);
            var reply = JsonNode.Parse(data.ToArray())!;
            if ((int?)reply["id"] == n) return reply["result"];
        }
    }

    /// <summary>The value of the script's expression, as text.</summary>
    public async Task<string?> Eval(string script) =>
        (await Send("Runtime.evaluate", new JsonObject { ["expression"] = script, ["returnByValue"] = true }))?["result"]?["value"]?.ToString();

    /// <summary>Waits (up to 20 s) until the expression is true on a loaded page.</summary>
    public async Task Until(string expression)
    {
        for (int i = 0; i < 80; i++)
        {
            // The readyState check stops a condition from being met on the old page during
            // navigation. 80 × 250 ms = 20 s.
            if (await Eval($"document.readyState == 'complete' && !!({expression})") == "true") return;
            await Task.Delay(250);
        }
        // The URL and page text are put into the message to show where the wait stopped.
        throw new TimeoutException(expression + "\n" + await Eval("location.href + document.body.innerText"));
    }

    public void Dispose()
    {
        socket.Dispose();
        // Kills the whole process tree, so no child process still holds the profile when it is
        // deleted.
        process.Kill(true);
        process.WaitForExit();
        profile.Delete(true);
    }
}
