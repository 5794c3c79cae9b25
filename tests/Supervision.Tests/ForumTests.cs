/*
 * Drives the forum's WebForms pages over HTTP as a signed-in user. Browser makes a client whose
 * cookies carry the user id and the escaped user name. Search fetches a listing page and hands its
 * HTML to PostBack, which posts the hidden fields back together with the search box and button.
 * The posted-topic test goes through a real browser instead, and the last test checks that a
 * client without those cookies is redirected.
 */
using System.Net;
using System.Text.RegularExpressions;
using Tests.Shared;
using Xunit;

namespace Supervision.Tests;

/// <summary>The forum pages driven as a browser does: GET, then post the form back with its hidden state.</summary>
public class ForumTests
{
    private static HttpClient Browser()
    {
        var cookies = new CookieContainer();
        // When FORUM_URL is set, it replaces the site address given by the shared host.
        var baseUri = Environment.GetEnvironmentVariable("FORUM_URL") is { } u ? new Uri(u) : global::Tests.Shared.WebHost.Site("forum");
        cookies.Add(baseUri, new Cookie("supervision_UserId", "admin"));
        // The name is percent-escaped because a cookie value can't hold raw non-ASCII text; the
        // browser test sets it the same way.
        cookies.Add(baseUri, new Cookie("supervision_UserName", Uri.EscapeDataString("管理员")));
        return new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { BaseAddress = baseUri };
    }

    private static async Task<string> PostBack(HttpClient http, string url, string page, params (string, string)[] fields)
    {
        // Copies every hidden input whose name starts with a double underscore, which is where
        // WebForms keeps view state and event validation. The pattern expects the attributes in
        // the order type, name, id, value, and values are HTML-decoded because the page encodes
        // them.
        var form = Regex.Matches(page, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
            .Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)))
            .Concat(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
        return await (await http.PostAsync(url, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();
    }

    private static async Task<string> Search(HttpClient http, string pagetype, string keyword)
    {
        string url = $"look_leave.aspx?user=admin&pagetype={pagetype}";
        // The button's name and label go in the post so the server knows which button was pressed;
        // without that pair the postback runs no search.
        return await PostBack(http, url, await http.GetStringAsync(url), ("leave_name", keyword), ("Button1", "搜 索"));
    }

    [Fact]
    public async Task SearchFindsTopicsOfThePagesType()
    {
        using var http = Browser();
        string found = await Search(http, "ajzj", "总结");
        Assert.Contains("年度案件总结", found);
        Assert.DoesNotContain("关于该关键字的主题不存在", found);
        // The same keyword on the other page type yields the not-found notice, so the search is
        // limited to the page's own type.
        Assert.Contains("关于该关键字的主题不存在", await Search(http, "bath", "总结"));
    }

    [Fact]
    public async Task PostedTopicIsFoundUnderItsType()
    {
        // in the browser, which sends the form in the charset the page came with
        string title = "初核体会" + Guid.NewGuid().ToString("N")[..6];
        // Opening a page of the site first gives document.cookie an origin on which to set the
        // sign-in cookies before moving to the listing.
        using var browser = await Chromium.Open(Browser().BaseAddress + "msg.aspx");
        await browser.Until("location.pathname == '/msg.aspx'");
        await browser.Eval($"document.cookie = 'supervision_UserId=admin'; document.cookie = 'supervision_UserName={Uri.EscapeDataString("管理员")}'; location = 'look_leave.aspx?user=admin&pagetype=bath'");
        // window.leave_name resolves once an element with that id is on the page, which marks the
        // listing as loaded.
        await browser.Until("window.leave_name");
        await browser.Eval("location = 'leave.aspx?pagetype=bath'");
        await browser.Until("location.pathname == '/leave.aspx' && document.body.innerText.includes('发 表 主 题')");
        await browser.Eval($"leave_name.value = '{title}'; TextBox2.value = '科员'; TextBox3.value = '市纪委'; content.value = '先查清事实。'; Button1.click()");
        // Landing on index.aspx shows the topic was accepted. The random suffix on the title makes
        // the later search match only this run's topic.
        await browser.Until("location.pathname == '/index.aspx'");
        await browser.Eval("location = 'look_leave.aspx?user=admin&pagetype=bath'");
        await browser.Until("window.leave_name");
        await browser.Eval($"leave_name.value = '{title}'; Button1.click()");
        await browser.Until($"GridView1.innerText.includes('{title}')");
    }

    [Fact]
    public async Task PostingWithoutSignInIsSentAway()
    {
        // With no cookies there is no sign-in, and with redirects turned off the 3xx reply itself
        // is kept. Only the last path segment of Location is compared, so both absolute and
        // relative targets pass.
        using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = Browser().BaseAddress };
        var r = await http.GetAsync("leave.aspx?pagetype=bath");
        Assert.Equal("msg.aspx?type=10", r.Headers.Location?.OriginalString.Split('/').Last());
    }
}
