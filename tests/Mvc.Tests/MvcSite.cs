using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Tests.Shared;

namespace Mvc.Tests;

/// <summary>A browser session on the inventory/billing site (web host started once).</summary>
public class MvcSite
{
    public readonly HttpClient Http;

    public MvcSite() => Http = NewClient();

    public static HttpClient NewClient(CookieContainer jar = null) =>
        new(new HttpClientHandler { CookieContainer = jar ?? new CookieContainer() }) { BaseAddress = WebHost.Site("mvc"), Timeout = TimeSpan.FromMinutes(3) };

    public static async Task<JsonElement> Post(HttpClient http, string path, object body)
    {
        var response = await http.PostAsJsonAsync(path, body);
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
    }

    public Task<JsonElement> Post(string path, object body) => Post(Http, path, body);

    public async Task<JsonElement> Get(string path) =>
        JsonDocument.Parse(await Http.GetStringAsync(path)).RootElement;

    /// <summary>Logs the session in; returns the answer of Loginverify.</summary>
    public static Task<JsonElement> Login(HttpClient http, string user, string password) =>
        Post(http, "/Login/Loginverify", new { name = user, pwd = password, logintype = "Web" });

    /// <summary>The rows of a data-table answer, whichever of data/aaData/AaData it uses.</summary>
    public static JsonElement.ArrayEnumerator Rows(JsonElement list) =>
        (list.TryGetProperty("data", out var d) ? d : list.TryGetProperty("aaData", out var a) ? a : list.GetProperty("AaData")).EnumerateArray();

    public static string S(JsonElement e, string name) => e.GetProperty(name).ToString();

    /// <summary>A day no other test uses, so date-filtered figures hold only this test's rows.</summary>
    public static string FreshDay() => new DateTime(2100 + Random.Shared.Next(7000), 1 + Random.Shared.Next(12), 1 + Random.Shared.Next(28)).ToString("yyyy-MM-dd");
}
