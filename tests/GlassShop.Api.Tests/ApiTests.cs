using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace GlassShop.Api.Tests;

/// <summary>The glass-shop REST stand-in driven over HTTP the way the app's DataService calls it.</summary>
public class ApiTests(WebApplicationFactory<Program> factory) : IClassFixture<WebApplicationFactory<Program>>
{
    private const string RoleClaim = "http://schemas.microsoft.com/ws/2008/06/identity/claims/role";

    private async Task<HttpClient> SignIn(string tenant, string user = "admin", string password = "admin123")
    {
        var client = factory.CreateClient();
        client.DefaultRequestHeaders.Add("tenantId", tenant);
        var result = await client.PostAsJsonAsync("/api/user/signin", new { Username = user, Password = password });
        result.EnsureSuccessStatusCode();
        var token = (string)(await result.Content.ReadFromJsonAsync<JsonObject>(JsonSerializerOptions.Default))!["Bearer"]!;
        client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
        return client;
    }

    private static JsonObject Claims(HttpClient client)
    {
        var payload = client.DefaultRequestHeaders.Authorization!.Parameter!.Split('.')[1].Replace('-', '+').Replace('_', '/');
        return JsonNode.Parse(Convert.FromBase64String(payload.PadRight((payload.Length + 3) / 4 * 4, '=')))!.AsObject();
    }

    // Read case-sensitively: CustomerView rows carry both Rfc and RFC.
    private static async Task<JsonNode?> Get(HttpClient client, string url) => JsonNode.Parse(await client.GetStringAsync(url));

    private static Task<HttpResponseMessage> Send(HttpClient client, HttpMethod method, string url, object? body = null) =>
        client.SendAsync(new HttpRequestMessage(method, url)
        {
            // Sent as the app sends it: System.Text.Json defaults (PascalCase).
            Content = body is null ? null : new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json")
        });

    [Fact]
    public async Task SignIn_SeededUser_TokenCarriesItsRoleAndPassesTheCheck()
    {
        var client = await SignIn("tg_aguascalientes", "operation", "operation123");

        Assert.Equal("Operation", (string?)Claims(client)[RoleClaim]);
        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/user/checktoken")).StatusCode);
        client.DefaultRequestHeaders.Authorization = new("Bearer", "x.y.z");
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/user/checktoken")).StatusCode);
    }

    [Fact]
    public async Task SignIn_WrongPassword_IsRefused()
    {
        var client = factory.CreateClient();
        client.DefaultRequestHeaders.Add("tenantId", "tg_aguascalientes");

        var result = await client.PostAsJsonAsync("/api/user/signin", new { Username = "admin", Password = "wrong" });

        Assert.Equal(HttpStatusCode.NotFound, result.StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/customer")).StatusCode);
    }

    [Fact]
    public async Task View_PagesSortsAndSearches()
    {
        var client = await SignIn("tg_mazatlan");

        var page = await Get(client, "/api/customer/view?page=1&pageSize=2&orderBy=Name;DESC&search=&filterBy=&culture=es-MX");
        var found = await Get(client, "/api/customer/view?page=1&pageSize=10&orderBy=Name;ASC&search=laura&filterBy=&culture=es-MX");

        Assert.Equal([3, 2], new[] { (int)page!["TotalItems"]!, (int)page["TotalPages"]! });
        Assert.Equal("Vidrios del Centro", (string?)page["Items"]![0]!["Name"]);
        Assert.Equal("Laura Méndez", (string?)found!["Items"]!.AsArray().Single()!["Name"]);
    }

    [Fact]
    public async Task Report_FiltersByPeriodInTheRequestCulture()
    {
        var client = await SignIn("tg_chihuahua");

        var report = await Get(client, "/api/report/customer?page=1&pageSize=10&orderBy=Name;ASC&search=&filterBy=Period:02/12/2026_02/12/2026&culture=es-MX");
        var total = await Get(client, "/api/report/customer/total?page=1&pageSize=10&orderBy=Id;DESC&search=&filterBy=Period:02/12/2026_02/12/2026&culture=es-MX");

        Assert.Equal("Vidrios del Centro", (string?)report!["Items"]!.AsArray().Single()!["Name"]);
        Assert.Equal(2450, (double)total!["Items"]![0]!["Total"]!);
    }

    [Fact]
    public async Task Entity_CrudRoundTrip()
    {
        var client = await SignIn("tg_durango");

        var created = await (await Send(client, HttpMethod.Post, "/api/supplier", new { Id = 0, IsActive = true, Name = "Aluminios MX", Type = 1 })).Content.ReadFromJsonAsync<JsonObject>(JsonSerializerOptions.Default);
        var id = (int)created!["Id"]!;
        var put = await Send(client, HttpMethod.Put, $"/api/supplier/{id}", new { Id = id, IsActive = false, Name = "Aluminios de México", Type = 1 });
        var read = await Get(client, $"/api/supplier/{id}");
        var delete = await Send(client, HttpMethod.Delete, $"/api/supplier/{id}");

        Assert.Equal(HttpStatusCode.NoContent, put.StatusCode);
        Assert.Equal("Aluminios de México", (string?)read!["Name"]);
        Assert.False((bool)read["IsActive"]!);
        Assert.Equal(HttpStatusCode.NoContent, delete.StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/api/supplier/{id}")).StatusCode);
    }

    [Fact]
    public async Task Tenants_KeepTheirOwnRowsAndTokens()
    {
        var torreon = await SignIn("tg_torreon");
        var created = await (await Send(torreon, HttpMethod.Post, "/api/customer", new { Id = 0, IsActive = true, Name = "Solo Torreón" })).Content.ReadFromJsonAsync<JsonObject>(JsonSerializerOptions.Default);
        var other = await SignIn("tg_aguascalientes");

        var list = await Get(other, "/api/customer");
        Assert.DoesNotContain(list!.AsArray(), i => (string?)i!["Name"] == "Solo Torreón");
        Assert.Equal("Solo Torreón", (string?)(await Get(torreon, $"/api/customer/{created!["Id"]}"))!["Name"]);

        // A token of one branch office is not taken by another.
        torreon.DefaultRequestHeaders.Remove("tenantId");
        torreon.DefaultRequestHeaders.Add("tenantId", "tg_aguascalientes");
        Assert.Equal(HttpStatusCode.Unauthorized, (await torreon.GetAsync("/api/customer")).StatusCode);
    }

    [Fact]
    public async Task Note_OrdersReachTheProcessGridAndMoveThroughStatuses()
    {
        var client = await SignIn("tg_durango", "sales", "sales123");
        var note = await (await Send(client, HttpMethod.Post, "/api/note", new
        {
            Id = 0, IsActive = true, NoteNumber = 2001, Date = new DateTime(2026, 12, 10), CustomerId = 1, Priority = 1,
            CutToSizeOrders = new[] { new { Id = 0, IsActive = true, Concept = 0, Status = 0, GlassSpecsId = 1, Width = 1.0, Height = 0.5 } }
        })).Content.ReadFromJsonAsync<JsonObject>(JsonSerializerOptions.Default);
        var orderId = (int)note!["CutToSizeOrders"]![0]!["Id"]!;

        var grid = await Get(client, $"/api/orderprocess/view?page=1&pageSize=10&orderBy=Priority;DESC&search=&filterBy=OrderConcept:65;Id:{orderId}&culture=es-MX");
        var row = grid!["Items"]!.AsArray().Single()!.AsObject();
        Assert.Equal("Claro 6 mm", (string?)row["Specs"]);

        Assert.Equal(HttpStatusCode.NoContent, (await Send(client, HttpMethod.Put, $"/api/orderprocess/status/{orderId}", new { Id = orderId, Concept = 0, Status = 2 })).StatusCode);
        // An order past a process stage is not found there.
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/api/ordercuttosize/{orderId}/1")).StatusCode);
        var details = await Get(client, $"/api/ordercuttosize/{orderId}/2");
        Assert.Equal(1, (int)details!["Priority"]!);
        Assert.Equal("1 x 0.5", (string?)details["Dimensions"]);
    }
}
