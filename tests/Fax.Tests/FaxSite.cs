using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Tests.Shared;

namespace Fax.Tests;

/// <summary>A browser session on the fax site: signs in through the sign-on stand-in, posts forms back with their hidden fields, calls AjaxPro methods.</summary>
public sealed class FaxSite : IDisposable
{
    private readonly HttpClient http;
    private readonly CookieContainer cookies = new();

    public string Html { get; set; } = "";
    public Uri Url { get; private set; } = new("http://127.0.0.1/");

    public FaxSite()
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { BaseAddress = WebHost.Site("fax") };
    }

    /// <summary>Signs the seeded user in: 1 company admin, 2 personal user, 3 extension.</summary>
    public static async Task<FaxSite> SignIn(int seqNo)
    {
        var site = new FaxSite();
        await site.Get("Test.aspx");
        await site.Post(new() { ["TextBox1"] = seqNo.ToString(), ["Button1"] = "Button1" });
        Assert.EndsWith("/index.aspx", site.Url.AbsolutePath);
        return site;
    }

    /// <summary>Signs the seeded user in through the test page in Chromium and opens the given page of the site.</summary>
    public static async Task<Chromium> SignInBrowser(int seqNo, string page)
    {
        var browser = await Chromium.Open(WebHost.Site("fax") + "Test.aspx");
        await browser.Until("document.getElementById('TextBox1')");
        await browser.Eval($"TextBox1.value = '{seqNo}'; Button1.click()");
        await browser.Until("location.pathname.endsWith('/index.aspx')");
        await browser.Eval($"location.href = '{page}'");
        await browser.Until($"location.pathname.endsWith('/{page}')");
        return browser;
    }

    public async Task<string> Get(string url)
    {
        using var r = await http.GetAsync(url);
        return await Keep(r);
    }

    /// <summary>Posts the current page's form back with its hidden fields and the given fields (multipart when files are given).</summary>
    public async Task<string> Post(Dictionary<string, string> fields, Dictionary<string, (string Name, byte[] Data)>? files = null, string? url = null)
    {
        var all = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>"))
        {
            var name = Regex.Match(input.Value, " name=\"([^\"]+)\"");
            if (name.Success) all[name.Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(input.Value, " value=\"([^\"]*)\"").Groups[1].Value);
        }
        foreach (var f in fields) all[f.Key] = f.Value;
        HttpContent body;
        if (files == null) body = new FormUrlEncodedContent(all);
        else
        {
            var mp = new MultipartFormDataContent();
            foreach (var f in all) mp.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files)
            {
                // set by hand: a browser sends filename="" for an empty file field, which Add(content, name, fileName) refuses
                var part = new ByteArrayContent(f.Value.Data);
                part.Headers.TryAddWithoutValidation("Content-Disposition", $"form-data; name=\"{f.Key}\"; filename=\"{f.Value.Name}\"");
                mp.Add(part);
            }
            body = mp;
        }
        using var r = await http.PostAsync(url ?? Url.PathAndQuery, body);
        return await Keep(r);
    }

    /// <summary>Clicks a postback link (__doPostBack target and argument).</summary>
    public Task<string> PostBack(string target, string argument = "") => Post(new() { ["__EVENTTARGET"] = target, ["__EVENTARGUMENT"] = argument });

    /// <summary>Calls an [AjaxMethod] the way the AjaxPro proxy script does; returns the "value".</summary>
    public async Task<JsonElement> Ajax(string type, string method, object? args = null)
    {
        using var req = new HttpRequestMessage(HttpMethod.Post, $"ajaxpro/{type},Fax.ashx") { Content = new StringContent(JsonSerializer.Serialize(args ?? new { })) };
        req.Headers.Add("X-AjaxPro-Method", method);
        using var r = await http.SendAsync(req);
        using var doc = JsonDocument.Parse(await r.Content.ReadAsStringAsync());
        Assert.False(doc.RootElement.TryGetProperty("error", out var e), e.ToString());
        return doc.RootElement.GetProperty("value").Clone();
    }

    /// <summary>Posts fields alone (a form of another site or a script call), as a first request to the page.</summary>
    public async Task<string> PostPlain(string url, Dictionary<string, string> fields)
    {
        using var r = await http.PostAsync(url, new FormUrlEncodedContent(fields));
        return await Keep(r);
    }

    /// <summary>True when the sent list shows the number's fax as sent (status 1), within its own row.</summary>
    public static bool Sent(string html, string number, string extra = "") =>
        Regex.IsMatch(html, Regex.Escape(number) + "</td>(?:(?!</tr>).)*class=\"sts\">1<" + extra, RegexOptions.Singleline);

    public static byte[] Bytes(string text) => Encoding.UTF8.GetBytes(text);

    public string Cookie(string name) => cookies.GetCookies(http.BaseAddress!)[name]!.Value;

    public async Task<HttpResponseMessage> Raw(string url) => await http.GetAsync(url);

    /// <summary>Sends a typed-text fax from the single-send page (extra form fields may be given).</summary>
    public async Task SendText(string number, string text, Dictionary<string, string>? extra = null)
    {
        await Get("SendFax/SendSingleFax.aspx");
        var f = new Dictionary<string, string> { ["txtLinenum0"] = number, ["txtExtention0"] = "", ["txtSendTime"] = "定时发送", ["do_btnSend"] = "true", ["content"] = "rbText", ["hidtext"] = text };
        for (int i = 1; i < 5; i++) { f["txtLinenum" + i] = ""; f["txtExtention" + i] = ""; }
        foreach (var e in extra ?? new()) f[e.Key] = e.Value;
        await Post(f);
        Assert.EndsWith("/showsendinfo1.aspx", Url.AbsolutePath);
    }

    /// <summary>The name of a postback control (by its ID) in the first table row holding the text.</summary>
    public string InRow(string text, string control)
    {
        foreach (Match row in Regex.Matches(Html, "<tr.*?</tr>", RegexOptions.Singleline))
        {
            var m = Regex.Match(row.Value, "(?:name=\"|__doPostBack\\(&#39;)([^\"&]*\\$" + control + ")[\"&]");
            if (row.Value.Contains(text) && m.Success) return m.Groups[1].Value;
        }
        throw new InvalidOperationException($"no {control} in a row with {text}");
    }

    /// <summary>Waits for the fax server stand-in (it works every two seconds) until the condition holds on a fresh load of the page.</summary>
    public async Task<string> Until(string url, Func<string, bool> done)
    {
        for (int i = 0; i < 30; i++)
        {
            if (done(await Get(url))) return Html;
            await Task.Delay(500);
        }
        throw new TimeoutException(url);
    }

    private async Task<string> Keep(HttpResponseMessage r)
    {
        Url = r.RequestMessage!.RequestUri!;
        Html = await r.Content.ReadAsStringAsync();
        Assert.True(r.IsSuccessStatusCode, $"{(int)r.StatusCode} {Url}: {Html[..Math.Min(Html.Length, 2000)]}");
        return Html;
    }

    public void Dispose() => http.Dispose();
}
