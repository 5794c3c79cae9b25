/*
 * Wraps a shared HTTP client so that pages can read, page through, create, update and delete
 * records by CLR type, and can fetch the server date, the logo and token checks. Each request
 * builds a relative path with ToEndpoint from the type name, runs through the client's async retry
 * policy, and passes the response to Validate. Validate turns status codes into a deserialized
 * value, a redirect to sign-in or a user notification. Outgoing bodies are first stripped by
 * Sanitize. Network failures are caught per method and reported through the notification service,
 * so callers mostly see null, false or empty results rather than exceptions.
 */
using System.Text;
using System.Text.Json;
using Blazored.FluentValidation;
using Data.Models;
using Data.Utilities;
using Havit.Blazor.Components.Web.Bootstrap;
using HttpClient = WebApp.Services.Http.HttpClient;
using iText.IO.Image;
using iText.Layout.Element;
using Microsoft.AspNetCore.Components;
using ObjectsComparer;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Storage;

namespace WebApp.Services;

public class DataService : IDataService
{
    private readonly HttpClient _httpClient;
    private readonly NavigationManager _navigationManager;
    private readonly Notification.INotificationService _notificationService;
    private readonly ILocalStorage _localStorage;
    private readonly ILogger<DataService> _logger;
    /// <summary>
    /// Cached server date; it stays null until a date request succeeds, so later calls keep asking
    /// the server until one does.
    /// </summary>
    private DateTime? _globalDateTime;

    // Served by the app itself, under its base address (/v/).
    private const string Logo = "img/logo.png";

    public DataService(HttpClient httpClient, NavigationManager navigationManager, Notification.INotificationService notificationService, ILocalStorage localStorage, ILogger<DataService> logger)
    {
        _httpClient = httpClient;
        _navigationManager = navigationManager;
        _notificationService = notificationService;
        _localStorage = localStorage;
        _logger = logger;
    }

    //Private methods
    private static string ToEndpoint<TItem>(int? id = null, string? query = null)
    {
        // For List<X> the type is unwrapped to X, but only the default arm uses this unwrapped
        // value. The named arms compare TItem's own name, so a list such as List<StatementAllView>
        // goes to the default arm and becomes "statementall/view".
        var type = typeof(TItem);

        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            type = type.GenericTypeArguments[0];

        var endpoint = typeof(TItem).Name switch
        {
            "SignInResult" => "user/signin",
            "User" when query == "token" => "user/check",
            "OrderCutToSizeDetailsView" => "ordercuttosize",
            "OrderGlassSheetDetailsView" => "orderglasssheet",
            "OrderMeasureDetailsView" => "ordermeasure",
            "OrderProcessView" when query == "/status" => "orderprocess/status",
            "CustomerReportView" => "report/customer",
            "GlassFittingReportView" => "report/glass-fitting",
            "ProcessErrorReportView" => "report/process-error",
            "StatementAllView" => "statement/all",
            "StatementDateView" => "statement/date",
            _ => type.Name.Replace("View", "/View").ToLower()
        };

        // The /status query is already part of the chosen endpoint, so it is dropped here to keep
        // it from being appended twice.
        if (typeof(TItem).Name == "OrderProcessView" && query == "/status")
            query = null;

        // The query is appended as is, so it must bring its own "/" or "?". For example,
        // ToEndpoint<OrderView>(5, "?x=1") gives "order/view/5?x=1".
        return $"{endpoint}{(id is not null ? $"/{id}" : string.Empty)}{query}";
    }

    private static string ToEndpointFrom<TItem>(TItem item, string? query = null)
    {
        // The id segment comes from the item's Id() extension, so PUT targets the record being
        // sent.
        return ToEndpoint<TItem>(item.Id(), query);
    }

    private static async Task<TItem?> Deserialize<TItem>(HttpContent httpContent)
    {
        var responseBytes = await httpContent.ReadAsStreamAsync();

        // Property names are matched case-insensitively, so camelCase JSON fills PascalCase
        // models. A JSON body of null gives null.
        return await JsonSerializer.DeserializeAsync<TItem>(responseBytes, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
    }

    private async Task<TItem?> Validate<TItem>(HttpResponseMessage responseMessage, ServiceType serviceType, TItem? item = default)
    {
        // On every failure status this returns default, which callers read as failure. A 401 also
        // sends the user to the sign-in page without showing a message.
        switch (responseMessage.StatusCode)
        {
            case System.Net.HttpStatusCode.Unauthorized:
                _navigationManager.NavigateTo(NavigationPath.AuthSignIn.ToUrl());

                return default;
            case System.Net.HttpStatusCode.NotFound:
                _notificationService.Show(serviceType.ToNotificationMessage(), NotificationType.Danger);

                return default;
            case System.Net.HttpStatusCode.Conflict:
                _notificationService.Show(serviceType.ToNotificationMessage(), NotificationType.Danger);

                return default;
            case System.Net.HttpStatusCode.InternalServerError:
                _notificationService.Show(serviceType.ToNotificationMessage(), NotificationType.Danger);

                return default;
            case System.Net.HttpStatusCode.OK:
            case System.Net.HttpStatusCode.Created:

                return await Deserialize<TItem>(responseMessage.Content);
            case System.Net.HttpStatusCode.NoContent:
                // A 204 has no body to read, so the caller's item is echoed back. This lets Put
                // and Delete treat a non-null result as success.
                return item;
            default:
                _notificationService.Show(NotificationMessage.Unknown, NotificationType.Danger);

                return default;
        }
    }

    private static void Sanitize<TItem>(TItem item)
    {
        // Clears reference and display properties on the object itself before it is serialized, so
        // the caller's instance is changed too. Types not listed pass through untouched.
        switch (item)
        {
            case GlassFitting unit:
                unit.GlassFittingBrand = null;
                unit.GlassFittingColor = null;

                break;
            case GlassSheet unit:
                unit.GlassType = null;
                unit.Thickness = null;

                break;
            case Note unit:
                unit.Customer = null;
                unit.CustomerName = null;
                unit.Employee = null;
                unit.EmployeeName = null;

                // Each child order is tied to the note's Id. All four order lists must be
                // non-null, or ForEach throws.
                unit.CutToSizeOrders.ForEach(o =>
                {
                    o.GlassSpecs = null;
                    o.GlassType = null;
                    o.Differences = null;
                    o.NoteId = unit.Id;
                });
                unit.GlassFittingOrders.ForEach(o =>
                {
                    o.GlassFitting = null;
                    o.Differences = null;
                    o.NoteId = unit.Id;
                });
                unit.GlassSheetOrders.ForEach(o =>
                {
                    o.GlassSheet = null;
                    o.Differences = null;
                    o.NoteId = unit.Id;
                });
                unit.MeasureOrders.ForEach(o =>
                {
                    o.GlassSpecs = null;
                    o.GlassType = null;
                    o.Differences = null;
                    o.Disaggregated = null;
                    o.SystemModel = null;
                    o.SystemModelImage = null;
                    o.GlassFitting = null;
                    o.NoteId = unit.Id;
                });

                break;
            case PayrollPeriod unit:
                // The model's own StartDate/EndDate fields are filled from the DateTimeRange
                // before sending.
                unit.StartDate = unit.DateTimeRange.StartDate;
                unit.EndDate = unit.DateTimeRange.EndDate;

                break;
            case ProcessError unit:
                unit.Employee = null;

                break;
        }
    }

    //User
    public async Task<bool?> CheckToken()
    {
        try
        {
            // Only headers are awaited and no body is read. Any status other than 401 counts as a
            // valid token.
            var responseMessage = await _httpClient.AsyncRetryPolicy.ExecuteAsync(async () =>
                await _httpClient.Client.GetAsync(ToEndpoint<User>(query: "token"), HttpCompletionOption.ResponseHeadersRead));

            return responseMessage.StatusCode != System.Net.HttpStatusCode.Unauthorized;
        }
        catch (HttpRequestException)
        {
            // Null means the server could not be reached, as distinct from false for a rejected
            // token.
            return null;
        }
    }

    //Utility
    public async Task<DateTime> GetDate(bool forceRefresh = false)
    {
        // A cached value is returned unless a refresh is forced.
        if (!forceRefresh && _globalDateTime != null)
            return _globalDateTime ?? DateTime.Now;

        try
        {
            // The first default "tenantId" header value, if present, is sent as the city query
            // parameter.
            var city = _httpClient.Client.DefaultRequestHeaders.GetValues("tenantId").FirstOrDefault();
            var param = city != null ? $"?city={city}" : string.Empty;

            var responseMessage = await _httpClient.AsyncRetryPolicy.ExecuteAsync(async () => await _httpClient.Client.GetAsync($"date{param}"));
            var result = await Validate<DateTime?>(responseMessage, ServiceType.Get);

            _globalDateTime = result;

            // A failed validation leaves the cache null and falls back to the browser's local
            // time.
            return _globalDateTime ?? GetLocalDate();
        }
        catch (HttpRequestException)
        {
            _notificationService.Show(NotificationMessage.Connection, NotificationType.Danger);

            return GetLocalDate();
        }
    }

    public DateTime GetLocalDate()
    {
        return DateTime.Now;
    }

    public async Task<Image?> GetLogo()
    {
        try
        {
            // A separate client is used because the logo comes from the app's own host, not the
            // API base address.
            var client = new System.Net.Http.HttpClient();
            var response = await client.GetByteArrayAsync(_navigationManager.ToAbsoluteUri(Logo));
            // The downloaded bytes go through local storage under "logo", and the returned bytes
            // are decoded as PNG.
            var stored = _localStorage.Get("logo", response);

            return new Image(ImageDataFactory.CreatePng(stored));
        }
        catch(Exception ex)
        {
            // Any failure, including download, storage or image decoding, is logged at information
            // level and gives null instead of throwing.
            _logger.LogInformation("Logo loading exception: {time}, message: {e}", GetLocalDate(), ex.Message);
            return null;
        }
    }

    public async Task<string?> GetFirebaseToken()
    {
        try
        {
            await _httpClient.AsyncRetryPolicy.ExecuteAsync(async () => await _httpClient.Client.GetAsync($"firebase/token"));
            
            return "";
        }
        catch (HttpRequestException)
        {
            // A connection failure is reported to the user and gives null.
            _notificationService.Show(NotificationMessage.Connection, NotificationType.Danger);

            return null;
        }
    }

    //CRUD Data Service
    public async Task<TItem?> Get<TItem>(int? id = null, string? query = default)
    {
        try
        {
            var responseMessage = await _httpClient.AsyncRetryPolicy.ExecuteAsync(async () =>
                await _httpClient.Client.GetAsync(ToEndpoint<TItem>(id, query), HttpCompletionOption.ResponseHeadersRead));

            // default(TItem) is passed, so a 204 also gives default.
            return await Validate(responseMessage, ServiceType.Get, default(TItem));
        }
        catch (HttpRequestException)
        {
            _notificationService.Show(NotificationMessage.Connection, NotificationType.Danger);

            return default;
        }
    }

    public async Task<PagedResult<TView>?> Get<TView>(GridDataProviderRequest<TView> request, int pageSize = 10, (string Start, string End)? query = default, string? extraQuery = null)
    {
        // Only the first sort entry is used, so Sorting must not be empty. The page number is
        // derived from the start index: StartIndex 20 with pageSize 10 gives page 3, and the order
        // string looks like "Name;ASC".
        return await Get<TView>($"{request.Sorting[0].SortString ?? string.Empty};{(request.Sorting[0].SortDirection == Havit.Collections.SortDirection.Ascending ? "ASC" : "DESC")}", pageSize, (request.StartIndex / pageSize) + 1, query, extraQuery);
    }

    public async Task<PagedResult<TView>?> Get<TView>(string orderBy, int pageSize = 10, int page = 1, (string Start, string End)? query = default, string? extraQuery = null)
    {
        return await Get<TView, TView>(orderBy, pageSize, page, query, extraQuery);
    }

    public async Task<PagedResult<TResult>?> Get<TResult, TView>(string orderBy, int pageSize = 10, int page = 1, (string Start, string End)? query = default, string? extraQuery = null)
    {
        try
        {
            // The query string is rebuilt on every retry attempt, so the culture is re-read from
            // local storage ("en-US" if none) each time.
            var responseMessage = await _httpClient.AsyncRetryPolicy.ExecuteAsync(async () =>
            {
                var startEscaped = Uri.EscapeDataString(query?.Start ?? string.Empty);
                var endEscaped = Uri.EscapeDataString(query?.End ?? string.Empty);
                var culture = _localStorage.Get("language", "en-US");

                // The endpoint comes from TView while the body is read as PagedResult<TResult>.
                // Start is sent as search and End as filterBy, both escaped; orderBy and
                // extraQuery are inserted unescaped, with extraQuery placed before "?page".
                return await _httpClient.Client.GetAsync(ToEndpoint<TView>(query: $"{extraQuery}?page={page}&pageSize={pageSize}&orderBy={orderBy}&search={startEscaped}&filterBy={endEscaped}&culture={culture}"), HttpCompletionOption.ResponseHeadersRead);
            });
            // A null result from Validate becomes an InvalidOperationException. It is not caught
            // below, so it reaches the caller.
            var result = await Validate<PagedResult<TResult>>(responseMessage, ServiceType.Get) ?? throw new InvalidOperationException();

            _logger.LogInformation("Page: {page} of {totalPages}, Total items: {totalItems}", result.Page, result.TotalPages, result.TotalItems);

            return result;
        }
        catch (HttpRequestException)
        {
            _notificationService.Show(NotificationMessage.Connection, NotificationType.Danger);

            // On connection failure an empty page is returned, not null, so grids can still
            // render.
            return new PagedResult<TResult>();
        }
    }

    public async Task<TItem1?> Post<TItem1, TItem2>(TItem2 item)
    {
        // Sanitize runs before serialization and changes the caller's item.
        Sanitize(item);

        try
        {
            // The endpoint is chosen by the response type TItem1, while the body is the TItem2
            // item. This lets one model be posted to another type's route.
            var responseMessage = await _httpClient.AsyncRetryPolicy.ExecuteAsync(async () =>
                await _httpClient.Client.PostAsync(ToEndpoint<TItem1>(), new StringContent(JsonSerializer.Serialize(item), Encoding.UTF8, "application/json")));

            return await Validate<TItem1>(responseMessage, ServiceType.Post);
        }
        catch (HttpRequestException)
        {
            _notificationService.Show(NotificationMessage.Connection, NotificationType.Danger);

            return default;
        }
    }

    public async Task<TItem?> Post<TItem>(TItem item)
    {
        return await Post<TItem, TItem>(item);
    }

    public async Task<bool> Put<TItem>(TItem item, string? query = default)
    {
        Sanitize(item);

        try
        {
            var responseMessage = await _httpClient.AsyncRetryPolicy.ExecuteAsync(async () =>
                await _httpClient.Client.PutAsync(ToEndpointFrom(item, query), new StringContent(JsonSerializer.Serialize(item), Encoding.UTF8, "application/json")));
            // Success is a non-null result: either the deserialized 200/201 body or the item
            // echoed on 204.
            var result = await Validate<TItem>(responseMessage, ServiceType.Put, item);

            return result != null;
        }
        catch (HttpRequestException)
        {
            _notificationService.Show(NotificationMessage.Connection, NotificationType.Danger);

            return false;
        }
    }

    public async Task<bool> Delete<TItem>(int? id)
    {
        try
        {
            // For example, Delete<Customer>(7) sends DELETE "customer/7".
            var responseMessage = await _httpClient.AsyncRetryPolicy.ExecuteAsync(async () => await _httpClient.Client.DeleteAsync(ToEndpoint<TItem>(id)));
            // The id is passed as the echo value, so a 204 counts as success only when id is not
            // null.
            var result = await Validate(responseMessage, ServiceType.Delete, id);

            return result != null;
        }
        catch (HttpRequestException)
        {
            _notificationService.Show(NotificationMessage.Connection, NotificationType.Danger);

            return false;
        }
    }

    //Authentication
    public void ClearAuthToken()
    {
        // These authentication methods delegate to the client wrapper, which holds the request
        // headers shared by every call above.
        _httpClient.ClearAuthToken();
    }

    public void AddAuthToken(string token)
    {
        _httpClient.AddAuthToken(token);
    }

    public void SetDatabase(string dbName)
    {
        _httpClient.SetDatabase(dbName);
    }
}
