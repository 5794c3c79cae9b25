using System.Diagnostics;
using System.IO.Compression;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Tests.Shared;

namespace GlassShop.Tests;

[CollectionDefinition("shop")]
public class ShopCollection : ICollectionFixture<Shop>;

/// <summary>
/// The built app (AppHost) on its own REST stand-in,
/// open in one headless Chromium driven over its DevTools socket, as a user clicks and types.
/// </summary>
public sealed class Shop : IAsyncLifetime
{
    // Helpers every script gets: set a field (as typing and leaving it), click a button by its title
    // or text, the page's text, the open modal; pdfs: the files the app hands to the browser (with the
    // name it saves each under).
    private const string Prelude = """
        const $ = s => document.querySelector(s);
        const set = (e, v) => { e = typeof e === 'string' ? $(e) : e; e.value = v; e.dispatchEvent(new Event('input', { bubbles: true })); e.dispatchEvent(new Event('change', { bubbles: true })); };
        const buttons = (root) => [...(root ?? document).querySelectorAll('button')].filter(b => b.offsetParent !== null || b.closest('.modal.show'));
        const click = (t, root) => { const b = buttons(root).find(b => b.title === t || b.innerText.trim() === t); if (!b) throw new Error('no button ' + t); b.click(); };
        const modal = () => [...document.querySelectorAll('.modal.d-block, .modal.show')].pop();
        const search = v => { const e = $('input.grid-search-box-input-with-search-icon'); set(e, v); e.closest('form').requestSubmit(); };
        const text = () => document.body.innerText;
        if (!window.pdfs) { window.pdfs = []; const url = URL.createObjectURL; URL.createObjectURL = b => { pdfs.push(b); return url(b); };
            const save = HTMLAnchorElement.prototype.click; HTMLAnchorElement.prototype.click = function () { if (pdfs.length) pdfs.at(-1).name ??= this.download; save.call(this); }; }
        """;

    private readonly AppHost _host = new();
    private Process _api;
    private Chromium _browser;

    public async Task InitializeAsync()
    {
        // Its own freshly seeded REST stand-in on a free port; AppHost points the app's settings at it.
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        _host.ApiUrl = $"http://127.0.0.1:{((System.Net.IPEndPoint)listener.LocalEndpoint).Port}/";
        listener.Stop();
        var bin = AppContext.BaseDirectory.Replace("tests/GlassShop.Tests", "stubs/GlassShopApi");
        _api = Process.Start(new ProcessStartInfo("dotnet", [Path.Combine(bin, "GlassShopApi.dll"), "--urls", _host.ApiUrl]) { WorkingDirectory = bin });
        using var http = new HttpClient();
        for (var i = 0; i < 60 && !await Answers(http); i++) await Task.Delay(500);
        await _host.InitializeAsync();

        _browser = await Chromium.Open(_host.BaseUrl + "auth/sign-in");
    }

    private async Task<bool> Answers(HttpClient http)
    {
        try { return (await http.GetAsync(_host.ApiUrl + "api/date")).IsSuccessStatusCode; }
        catch (HttpRequestException) { return false; }
    }

    /// <summary>Runs a script (its last expression, awaited, is the result) with the helpers above.</summary>
    public async Task<string> Run(string script)
    {
        // A navigation during the script leaves no result.
        if (await _browser.Send("Runtime.evaluate", new JsonObject { ["expression"] = $"(async () => {{ {Prelude} {script} }})()", ["awaitPromise"] = true, ["returnByValue"] = true }) is not { } result) return null;
        if (result["exceptionDetails"] is { } error) throw new InvalidOperationException(error["exception"]?["description"]?.ToString() ?? error.ToJsonString());
        var value = result["result"]!["value"];
        return value is JsonValue v && v.TryGetValue<string>(out var s) ? s : value?.ToJsonString();
    }

    /// <summary>Waits until the expression is truthy (up to 20 s) and returns its value.</summary>
    public async Task<string> Until(string expression)
    {
        // Short rounds, so a page that reloads in between is waited for too.
        for (var round = 0; round < 20; round++)
            if (await Run($$"""
                    for (let i = 0; i < 10; i++) { try { const v = await ({{expression}}); if (v) return typeof v === 'object' ? 'true' : String(v); } catch { } await new Promise(r => setTimeout(r, 100)); }
                    return null;
                    """) is { } value)
                return value;
        throw new TimeoutException(expression + "\n" + await Run("return text();"));
    }

    /// <summary>Signs in (from the sign-in page) as the user of that role and waits for the start page.</summary>
    public async Task SignIn(string user, string branch = "0")
    {
        await Until("location.protocol === 'http:' && document.readyState === 'complete'");
        await Run("localStorage.clear(); setTimeout(() => location.href = document.baseURI + 'auth/sign-in', 10);");
        await Task.Delay(500);
        await Until("$('#sign-in input[type=password]')");
        await Run($"set('#sign-in input[type=text]', '{user}'); set('#sign-in input[type=password]', '{user}123'); set('#sign-in select', '{branch}'); $('#sign-in button[type=submit]').click();");
        await Until("!location.pathname.includes('sign-in') && $('nav')");
        // The page keeps what the app reports as errors from here on.
        await Run("window.errors = []; const log = console.error; console.error = (...a) => { errors.push(a.join(' ')); log(...a); };");
    }

    /// <summary>Goes to an app route as the sidebar does (no reload) and waits for its grid or content.</summary>
    public async Task Go(string path, string ready = "$('table tbody tr')")
    {
        await Run($"Blazor.navigateTo('/v/{path}');");
        await Until($"location.pathname.endsWith('{path}') && {ready}");
    }

    /// <summary>
    /// A PDF the app handed to the browser: its file name and a line break, its own bytes, then the text it shows (Tj operands of its unpacked streams),
    /// then that text by lines, top down (one line a height on each page; a tab where a word does not go on with the one before, as at a cell's start).
    /// </summary>
    public async Task<string> Pdf(int index)
    {
        await Until($"pdfs[{index}]");
        var base64 = await Run($"return btoa(new Uint8Array(await pdfs[{index}].arrayBuffer()).reduce((s, b) => s + String.fromCharCode(b), ''));");
        var pdf = Encoding.Latin1.GetString(Convert.FromBase64String(base64));
        var text = new StringBuilder(await Run($"return pdfs[{index}].name;") + "\n" + pdf);
        var lines = new StringBuilder();
        foreach (Match stream in Regex.Matches(pdf, @"stream\r?\n(.*?)endstream", RegexOptions.Singleline))
        {
            using var unpacked = new MemoryStream();
            try { new ZLibStream(new MemoryStream(Encoding.Latin1.GetBytes(stream.Groups[1].Value)), CompressionMode.Decompress).CopyTo(unpacked); }
            catch (InvalidDataException) { continue; }
            var shown = Regex.Matches(Encoding.Latin1.GetString(unpacked.ToArray()), @"(\S+) Td \((.*?)\)\s*Tj");
            foreach (Match word in shown)
                text.Append(word.Groups[2].Value);
            foreach (var line in shown.GroupBy(w => double.Parse(w.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).OrderByDescending(l => l.Key))
                lines.Append('\n').Append(line.Select(w => w.Groups[2].Value).Aggregate((a, b) => a + (a.EndsWith(' ') ? "" : "\t") + b));
        }
        return text.Append(lines).ToString();
    }

    /// <summary>Prints the shown page of the grid (or every row, the dialog's other option); the PDF (as Pdf reads it), once the dialog is gone.</summary>
    public async Task<string> Print(int index, bool all = false)
    {
        await Run($"pdfs.length = {index}; click('Imprimir');");
        await Until("modal()?.querySelector('select')");
        if (all)
            await Run("const s = modal().querySelector('select'); set(s, [...s.options].find(o => !o.selected).value);");
        await Run("click('Aceptar', modal());");
        var pdf = await Pdf(index);
        await Until("!document.querySelector('.modal')");
        return pdf;
    }

    public Task<string> Text() => Run("return text();");

    /// <summary>The errors the app logged on this page (empty when none).</summary>
    public Task<string> Errors() => Run("return window.errors.join('\\n');");

    public async Task DisposeAsync()
    {
        _browser?.Dispose();
        if (_api is { HasExited: false }) { _api.Kill(true); await _api.WaitForExitAsync(); }
        await _host.DisposeAsync();
    }
}
