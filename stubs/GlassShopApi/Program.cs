// Stands in for the glass-shop app's REST API server (api-service.example/api/), its ZPL label
// service (zpl-service.example/api/) and its picture storage (Firebase storage): one in-memory store
// per branch office (tenantId header), seeded from seed.json at start, JWT sign-in signed with the
// JwtKey setting. With the AppRoot setting (a published app's wwwroot) it also serves the app at /v/.
using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Data.Models;
using Data.Utilities;
using Data.Views;
using GlassShopApi;
using Microsoft.Extensions.FileProviders;

string[] roles = ["Administration", "Sales", "Accounting", "Warehouse", "Operation"];

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddCors();
// Answers in the app's own (PascalCase) names; it reads case-insensitively anyway.
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();
app.UseCors(p => p.AllowAnyOrigin().AllowAnyHeader().AllowAnyMethod());

// The published app (its wwwroot; a relative AppRoot is taken from this project's folder) under
// the base path of its index.html, ahead of the routes.
var appRoot = app.Configuration["AppRoot"];
var root = string.IsNullOrEmpty(appRoot) ? null : Path.GetFullPath(appRoot, app.Environment.ContentRootPath);
if (!Directory.Exists(root)) root = null;
if (root is not null)
    app.UseStaticFiles(new StaticFileOptions { RequestPath = "/v", FileProvider = new PhysicalFileProvider(root), ServeUnknownFileTypes = true });
app.UseRouting();

var key = Encoding.UTF8.GetBytes(app.Configuration["JwtKey"]!);
var tenants = app.Configuration.GetSection("Tenants").Get<string[]>()!;
var seed = JsonNode.Parse(System.IO.File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")))!.AsObject();
var stores = tenants.ToDictionary(i => i, _ => new Store(seed));
var gate = new SemaphoreSlim(1);

string Token(JsonObject claims)
{
    var head = Base64Url.EncodeToString("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"u8);
    var body = Base64Url.EncodeToString(Encoding.UTF8.GetBytes(claims.ToJsonString()));
    return $"{head}.{body}.{Base64Url.EncodeToString(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes($"{head}.{body}")))}";
}

JsonObject? ReadToken(string? header)
{
    var parts = header?.StartsWith("Bearer ") == true ? header[7..].Split('.') : [];
    if (parts.Length != 3) return null;
    var sign = Base64Url.EncodeToString(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes($"{parts[0]}.{parts[1]}")));
    if (!CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(sign), Encoding.ASCII.GetBytes(parts[2]))) return null;
    var claims = JsonNode.Parse(Base64Url.DecodeFromChars(parts[1]))?.AsObject();
    return (long?)claims?["exp"] > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? claims : null;
}

// The tenantId header picks the store; every call but sign-in and the date needs a token of that branch.
app.Use(async (context, next) =>
{
    if (!context.Request.Path.StartsWithSegments("/api")) { await next(); return; }
    // Without the header (the app checks a stored token before it names its branch) the token's own branch.
    var tenant = context.Request.Headers["tenantId"].FirstOrDefault() ?? (string?)ReadToken(context.Request.Headers.Authorization)?["tenant"] ?? tenants[0];
    if (!stores.TryGetValue(tenant, out var store)) { context.Response.StatusCode = 400; return; }
    var open = context.Request.Path.Value!.ToLowerInvariant() is "/api/user/signin" or "/api/date";
    if (!open && (string?)ReadToken(context.Request.Headers.Authorization)?["tenant"] != tenant) { context.Response.StatusCode = 401; return; }
    context.Items["store"] = store;
    context.Items["tenant"] = tenant;
    await gate.WaitAsync();
    try { await next(); } finally { gate.Release(); }
});

Store S(HttpContext c) => (Store)c.Items["store"]!;
var api = app.MapGroup("/api");

api.MapPost("/user/signin", (HttpContext c, JsonObject body) =>
{
    var user = S(c).Rows("user").FirstOrDefault(i => (bool)i["IsActive"]!
        && string.Equals((string?)i["Username"], (string?)body["Username"], StringComparison.OrdinalIgnoreCase)
        && (string?)i["Password"] == (string?)body["Password"]);
    // Unknown user or wrong password: 404, which the app shows as a failed request.
    if (user is null) return Results.NotFound();
    var role = user["Role"]?.ToString();
    return Results.Ok(new SignInResult
    {
        Code = 0,
        Bearer = Token(new JsonObject
        {
            [ClaimTypes.Name] = (string?)user["Username"],
            [ClaimTypes.Role] = int.TryParse(role, out var number) ? roles.ElementAtOrDefault(number) : role,
            ["tenant"] = (string)c.Items["tenant"]!,
            ["exp"] = DateTimeOffset.UtcNow.AddHours(app.Configuration.GetValue("TokenHours", 12)).ToUnixTimeSeconds()
        })
    });
});
api.MapGet("/user/checktoken", () => Results.Ok());
// The branch office's local time (the app sends its tenant as the city).
api.MapGet("/date", (string? city) =>
    TimeZoneInfo.TryFindSystemTimeZoneById(city switch { "tg_mazatlan" => "America/Mazatlan", "tg_chihuahua" => "America/Chihuahua", _ => "America/Mexico_City" }, out var zone)
        ? TimeZoneInfo.ConvertTime(DateTime.Now, zone) : DateTime.Now);
api.MapGet("/firebase/token", () => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)));

// Paged views: page, pageSize, orderBy=Field;ASC|DESC, search, filterBy, culture; /total sums the filtered rows.
IResult Grid(HttpContext c, string view, Func<Func<IEnumerable<JsonObject>, IEnumerable<JsonObject>>, IEnumerable<JsonObject>> rows, bool total = false)
{
    var q = c.Request.Query;
    var filtered = rows(r => Views.Filter(r, q["filterBy"], q["culture"]));
    if (!total)
        return Results.Ok(Views.Page(filtered, Views.Types[view], int.TryParse(q["page"], out var page) ? page : 1,
            int.TryParse(q["pageSize"], out var size) ? size : 10, q["orderBy"], q["search"]));
    var all = Views.Page(filtered, Views.Types[view], 1, 1_000_000, null, q["search"]).Items!;
    return Results.Ok(new PagedResult<TotalView> { Items = [new TotalView { Total = (float)all.Sum(i => (double?)i["Total"] ?? 0) }], Page = 1, TotalPages = 1, TotalItems = 1 });
}

api.MapGet("/report/{name}", (HttpContext c, string name) => Grid(c, name.Replace("-", "") + "report", f => Views.Report(S(c), name, f)));
api.MapGet("/report/{name}/total", (HttpContext c, string name) => Grid(c, name.Replace("-", "") + "report", f => Views.Report(S(c), name, f), true));
api.MapGet("/statement/{name:regex(^(all|date)$)}", (HttpContext c, string name) => Grid(c, "statement" + name, f => Views.Statement(S(c), name, f)));
api.MapGet("/{set}/view", (HttpContext c, string set) =>
    Views.Types.ContainsKey(set) ? Grid(c, set, f => f(Views.Source(S(c), set))) : Results.NotFound());

// Order process: status change and the details of one order for a process stage.
api.MapPut("/orderprocess/status/{id:int}", (HttpContext c, int id, JsonObject body) =>
{
    var order = S(c).Find(Views.OrderSet((int?)body["Concept"]), id);
    if (order is null) return Results.NotFound();
    order["Status"] = body["Status"]?.DeepClone();
    return Results.NoContent();
});
api.MapGet("/{set}/{id:int}/{process:int}", (HttpContext c, string set, int id, int process) =>
    Views.OrderLetters.ContainsKey(set) && Views.Details(S(c), set, id, process) is { } details ? Results.Ok(details) : Results.NotFound());

// Entity sets: list, one row, insert, update, delete.
api.MapGet("/{set}", (HttpContext c, string set) =>
    Store.Sets.ContainsKey(set) ? Results.Ok(S(c).Rows(set).Select(i => S(c).Expand(set, i)).ToList()) : Results.NotFound());
api.MapGet("/{set}/{id:int}", (HttpContext c, string set, int id) =>
    Store.Sets.ContainsKey(set) && S(c).Find(set, id) is { } row ? Results.Ok(S(c).Expand(set, row)) : Results.NotFound());
api.MapPost("/{set}", (HttpContext c, string set, JsonObject body) =>
{
    if (!Store.Sets.ContainsKey(set)) return Results.NotFound();
    if (set == "user" && S(c).Rows(set).Any(i => string.Equals((string?)i["Username"], (string?)body["Username"], StringComparison.OrdinalIgnoreCase)))
        return Results.Conflict();
    body["Id"] = 0;
    var row = S(c).Save(set, body);
    return Results.Created($"/api/{set}/{row["Id"]}", S(c).Expand(set, row));
});
api.MapPut("/{set}/{id:int}", (HttpContext c, string set, int id, JsonObject body) =>
{
    if (!Store.Sets.ContainsKey(set) || S(c).Find(set, id) is null) return Results.NotFound();
    body["Id"] = id;
    S(c).Save(set, body);
    return Results.NoContent();
});
api.MapDelete("/{set}/{id:int}", (HttpContext c, string set, int id) =>
    Store.Sets.ContainsKey(set) && S(c).Delete(set, id) ? Results.NoContent() : Results.NotFound());

// ZPL label service: takes the labels as ZPL text, keeps them, lists them.
var labels = new ConcurrentQueue<JsonObject>();
app.MapPost("/zpl/print", async (HttpRequest request) =>
{
    var text = await new StreamReader(request.Body).ReadToEndAsync();
    var found = text.Split("^XZ", StringSplitOptions.TrimEntries).Where(i => i.Contains("^XA")).ToList();
    if (found.Count == 0) return Results.BadRequest();
    foreach (var label in found) labels.Enqueue(new JsonObject { ["Date"] = DateTime.Now, ["Zpl"] = label + "^XZ" });
    return Results.Ok(new { Printed = found.Count });
});
app.MapGet("/zpl/labels", () => labels.ToArray());

// Picture storage: upload (POST o?name=...) answers the download token; the URL serves the file with it.
var pictures = new ConcurrentDictionary<string, (byte[] Data, string Type, string Token)>();
app.MapPost("/firebase/o", async (HttpRequest request, string name) =>
{
    using var data = new MemoryStream();
    await request.Body.CopyToAsync(data);
    var picture = pictures[name] = (data.ToArray(), request.ContentType ?? "application/octet-stream", Guid.NewGuid().ToString());
    return Results.Ok(new JsonObject { ["name"] = name, ["contentType"] = picture.Type, ["size"] = data.Length.ToString(), ["downloadTokens"] = picture.Token });
});
app.MapGet("/firebase/o/{**name}", (string name, string? token) =>
    pictures.TryGetValue(Uri.UnescapeDataString(name), out var picture) && picture.Token == token ? Results.File(picture.Data, picture.Type) : Results.NotFound());

if (root is not null)
{
    app.MapGet("/", () => Results.Redirect("/v/"));
    app.MapFallback("/v/{**path}", () => Results.File(Path.Combine(root, "index.html"), "text/html"));
}

app.Run();
