/*
 * Wraps one cookie-keeping HttpClient on the supervision site. The constructor logs in through
 * LoginSys.UserLogin unless the user is null; Call posts a form to RequestServicePage.aspx and
 * returns the body, and Json parses that body. Tests run one at a time because they share the
 * site's data, such as the password one test changes for zhang.
 */
using System.Net;
using Newtonsoft.Json.Linq;
using Tests.Shared;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Supervision.Tests;

/// <summary>A browser session on the supervision site: calls RequestServicePage.aspx?Class=X&amp;Method=Y with a form.</summary>
public sealed class Rpc : IDisposable
{
    public readonly CookieContainer Cookies = new();
    public readonly HttpClient Http;

    public Rpc(string? user = "admin", string password = "123456")
    {
        Http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { BaseAddress = Environment.GetEnvironmentVariable("SUPERVISION_URL") is { } u ? new Uri(u) : WebHost.Site("supervision") };
        // A failed login fails the test right here, so every later call can assume a signed-in
        // session.
        if (user != null) Assert.True((bool)Json("LoginSys", "UserLogin", ("userid", user), ("userpsd", password))["success"]!);
    }

    public string Call(string cls, string method, params (string, string)[] form)
    {
        var content = new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
        // Blocks on both results so tests can call the site synchronously.
        return Http.PostAsync($"RequestServicePage.aspx?Class={cls}&Method={method}", content).Result.Content.ReadAsStringAsync().Result;
    }

    public JObject Json(string cls, string method, params (string, string)[] form) => JObject.Parse(Call(cls, method, form));

    public void Dispose() => Http.Dispose();
}
