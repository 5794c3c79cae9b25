using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Supervision.Tests;

/// <summary>The forum pages driven as a browser does: GET, then post the form back with its hidden state.</summary>
public class ForumTests
{
    private static HttpClient Browser()
    {
        var cookies = new CookieContainer();
        var baseUri = Environment.GetEnvironmentVariable("FORUM_URL") is { } u ? new Uri(u) : global::Tests.Shared.WebHost.Site("forum");
        cookies.Add(baseUri, new Cookie("supervision_UserId", "admin"));
        cookies.Add(baseUri, new Cookie("supervision_UserName", Uri.EscapeDataString("管理员")));
        return new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { BaseAddress = baseUri };
    }

    private static async Task<string> PostBack(HttpClient http, string url, string page, params (string, string)[] fields)
    {
        var form = Regex.Matches(page, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
            .Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)))
            .Concat(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
        return await (await http.PostAsync(url, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();
    }

    private static async Task<string> Search(HttpClient http, string pagetype, string keyword)
    {
        string url = $"look_leave.aspx?user=admin&pagetype={pagetype}";
        return await PostBack(http, url, await http.GetStringAsync(url), ("leave_name", keyword), ("Button1", "搜 索"));
    }

    [Fact]
    public async Task SearchFindsTopicsOfThePagesType()
    {
        using var http = Browser();
        string found = await Search(http, "ajzj", "总结");
        Assert.Contains("年度案件总结", found);
        Assert.DoesNotContain("关于该关键字的主题不存在", found);
        Assert.Contains("关于该关键字的主题不存在", await Search(http, "bath", "总结"));
    }

    [Fact]
    public async Task PostedTopicIsFoundUnderItsType()
    {
        using var http = Browser();
        await http.GetStringAsync("look_leave.aspx?user=admin&pagetype=bath");
        string title = "初核体会" + Guid.NewGuid().ToString("N")[..6];
        string form = await http.GetStringAsync("leave.aspx?pagetype=bath");
        Assert.Contains("发 表 主 题", form);
        string done = await PostBack(http, "leave.aspx?pagetype=bath", form, ("leave_name", title), ("TextBox1", "管理员"), ("TextBox2", "科员"), ("TextBox3", "市纪委"), ("content", "先查清事实。"), ("Button1", "发 表"));
        Assert.Contains("window.location.href = 'index.aspx?user=admin&pagetype=bath'", done);
        Assert.Contains(title, await Search(http, "bath", title));
    }

    [Fact]
    public async Task PostingWithoutSignInIsSentAway()
    {
        using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = Browser().BaseAddress };
        var r = await http.GetAsync("leave.aspx?pagetype=bath");
        Assert.Equal("msg.aspx?type=10", r.Headers.Location?.OriginalString.Split('/').Last());
    }
}
