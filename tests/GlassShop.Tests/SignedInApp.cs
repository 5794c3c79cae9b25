using System.Diagnostics;

namespace GlassShop.Tests;

/// <summary>
/// The served app (AppHost) on its own freshly seeded REST stand-in (started here from its build) and one
/// Chromium page signed in as the administrator through the sign-in form.
/// </summary>
public sealed class SignedInApp : IAsyncLifetime
{
    private readonly AppHost _host = new();
    private Process _api;
    public Browser Page { get; private set; }
    public string ApiUrl => _host.ApiUrl;

    public async Task InitializeAsync()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        _host.ApiUrl = $"http://127.0.0.1:{((System.Net.IPEndPoint)listener.LocalEndpoint).Port}/";
        listener.Stop();
        var bin = AppContext.BaseDirectory.Replace("tests/GlassShop.Tests", "stubs/GlassShopApi");
        _api = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { Path.Combine(bin, "GlassShopApi.dll"), "--urls", _host.ApiUrl }, WorkingDirectory = bin });
        using var http = new HttpClient();
        for (var i = 0; i < 60 && !await Answers(http); i++) await Task.Delay(500);
        await _host.InitializeAsync();
        Page = await Browser.OpenAsync();
        await Open("auth/sign-in", "#sign-in input[type=password]");
        await Page.EvalAsync("{ const i = document.querySelectorAll('#sign-in input'); type(i[0], 'admin'); type(i[1], 'admin123') }");
        await Page.EvalAsync("document.querySelector('#sign-in button[type=submit]').click()");
        await Page.WaitAsync("!location.pathname.includes('sign-in')");
    }

    /// <summary>A GET on the stand-in with the page's own sign-in.</summary>
    public async Task<string> ApiGet(string path)
    {
        var token = (string)await Page.EvalAsync("Object.entries(localStorage).find(i => i[0].startsWith('jwt_'))[1]");
        using var http = new HttpClient();
        http.DefaultRequestHeaders.Add("tenantId", "tg_aguascalientes");
        http.DefaultRequestHeaders.Add("Authorization", "Bearer " + token.Trim('"'));
        return await http.GetStringAsync(ApiUrl + "api/" + path);
    }

    public void AssertNoErrors() => Assert.True(Page.Errors.Count == 0, string.Join("\n", Page.Errors));

    private async Task<bool> Answers(HttpClient http)
    {
        try { return (await http.GetAsync(_host.ApiUrl + "api/date")).IsSuccessStatusCode; }
        catch (HttpRequestException) { return false; }
    }

    /// <summary>Opens the app at the path and waits for the selector.</summary>
    public async Task Open(string path, string selector)
    {
        Page.Errors.Clear();
        await Page.GoAsync(_host.BaseUrl + path);
        await Page.WaitAsync($"!!document.querySelector('{selector}')");
        await Page.EvalAsync(Helpers);
    }

    // type: sets a field as the user does; button(text): the button whose text or title holds it.
    private const string Helpers = """
        window.type = (e, v) => { e.value = v; e.dispatchEvent(new Event('input', {bubbles: true})); e.dispatchEvent(new Event('change', {bubbles: true})); };
        window.button = (t, s = '') => [...document.querySelectorAll(s + ' button')].find(b => (b.textContent.includes(t) || (b.title || '').includes(t)));
        window.item = t => [...document.querySelectorAll('.offcanvas *, .modal.d-block *')].filter(e => e.textContent.trim() == t).pop();
        window.field = t => document.getElementById([...document.querySelectorAll('label')].find(l => l.textContent.includes(t)).htmlFor);
        window.choose = (t, o) => { const s = field(t); s.value = [...s.options].find(i => i.text == o).value; s.dispatchEvent(new Event('change', {bubbles: true})); };
        window.text = s => [...document.querySelectorAll(s)].map(e => e.textContent.trim()).join('|');
        """;

    public async Task DisposeAsync()
    {
        await Page.DisposeAsync();
        await _host.DisposeAsync();
        _api?.Kill(true);
    }
}
