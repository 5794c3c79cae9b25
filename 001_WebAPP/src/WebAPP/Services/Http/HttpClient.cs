/*
 * Wraps the injected API client and builds a second client for the ZPL service, each with a base
 * address from configuration or a fallback. It exposes a retry policy and sets default headers on
 * Client only, so they reach every later request on Client and never on ZplClient.
 */
using Microsoft.Extensions.Http;
using Polly;
using Polly.Retry;

namespace WebApp.Services.Http;

public class HttpClient
{
    public System.Net.Http.HttpClient Client { get; }
    public System.Net.Http.HttpClient ZplClient { get; }
    public AsyncRetryPolicy<HttpResponseMessage> AsyncRetryPolicy { get; }

    public HttpClient(System.Net.Http.HttpClient httpClient, ILogger<HttpClient> logger, IConfiguration configuration)
    {
        Client = httpClient;
        ZplClient = new System.Net.Http.HttpClient()
        {
            BaseAddress = new Uri(configuration["ZplService"] ?? "https://zpl-service.example/api/")
        };

        // This overwrites any base address already configured on the injected client; the
        // addresses come from wwwroot/appsettings.json.
        Client.BaseAddress = new Uri(configuration["ApiService"] ?? "https://api-service.example/api/");
        // Retries up to three times on a 500 or 408 response or an HttpRequestException, waiting 1
        // s, 2 s, then 3 s. The policy acts only on calls run through it.
        AsyncRetryPolicy = Policy.HandleResult<HttpResponseMessage>(i =>
                i.StatusCode is System.Net.HttpStatusCode.InternalServerError or System.Net.HttpStatusCode.RequestTimeout)
            .Or<HttpRequestException>()
            .WaitAndRetryAsync(3, count => TimeSpan.FromSeconds(count),
                (_, _, _) => logger.LogInformation("Start retrying after error at: {time}", DateTime.Now));
    }

    public void AddAuthToken(string token)
    {
        // Removing first keeps a single Authorization value, because Add would append a second
        // token.
        ClearAuthToken();
        Client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
    }

    public void ClearAuthToken()
    {
        Client.DefaultRequestHeaders.Remove("Authorization");
    }

    public void SetDatabase(string dbName)
    {
        Client.DefaultRequestHeaders.Remove("tenantId");
        Client.DefaultRequestHeaders.Add("tenantId", dbName);
    }

}
