/*
 * Uploads a picture chosen in a file input to storage as glass-fittings/ plus the id and the
 * file's extension. It then builds the download address from the storage base address, the escaped
 * name and the token in the reply. Its storage client is made once per service instance. That
 * client uses the configured address, or the API's own base address plus firebase/ when none is
 * set. A fresh access token is fetched from the data service before each upload.
 */
using System.Net.Http.Headers;
using System.Text.Json;
using Google.Cloud.Firestore;
using Microsoft.AspNetCore.Components.Forms;
using HttpClient = WebApp.Services.Http.HttpClient;

namespace WebApp.Services.Firebase;

/// <summary>
/// Uploads pictures through the storage REST protocol (POST o?name=..., answer with name and
/// downloadTokens) to the storage base address set in appsettings.json ("FirebaseStorage").
/// </summary>
public class FirebaseService : IFirebaseService
{
    /// <summary>
    /// This is 5 MiB; reading a larger file through OpenReadStream fails instead of being cut
    /// short.
    /// </summary>
    private const long MaxPictureSize = 5 * 1024 * 1024;

    private readonly IDataService _dataService;
    private readonly System.Net.Http.HttpClient _storage;

    public FirebaseService(IDataService dataService, HttpClient httpClient, IConfiguration configuration)
    {
        _dataService = dataService;
        _storage = new System.Net.Http.HttpClient
        {
            BaseAddress = new Uri(configuration["FirebaseStorage"] ?? new Uri(httpClient.Client.BaseAddress!, "firebase/").ToString())
        };
    }

    public async Task<string> UploadPicture(InputFileChangeEventArgs args, int id)
    {
        var token = await _dataService.GetFirebaseToken();
        var file = args.File;
        // The whole path, slash included, is escaped into one name, so glass-fittings/12.png
        // becomes glass-fittings%2F12.png. The same escaped name is reused in the returned
        // address.
        var name = Uri.EscapeDataString($"glass-fittings/{id}{Path.GetExtension(file.Name)}");

        using var content = new StreamContent(file.OpenReadStream(MaxPictureSize));
        // An empty content type falls back to application/octet-stream.
        content.Headers.ContentType = new MediaTypeHeaderValue(string.IsNullOrEmpty(file.ContentType) ? "application/octet-stream" : file.ContentType);

        using var request = new HttpRequestMessage(HttpMethod.Post, $"o?name={name}") { Content = content };
        // Without a token, the request goes out with no Authorization header.
        if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = new AuthenticationHeaderValue("Firebase", token);

        var response = await _storage.SendAsync(request);
        // A failure status throws HttpRequestException here, before the body is read.
        response.EnsureSuccessStatusCode();

        using var json = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
        // A reply without downloadTokens does not throw; the token part of the address is left
        // blank.
        var downloadToken = json.RootElement.TryGetProperty("downloadTokens", out var t) ? t.GetString() : string.Empty;

        return $"{_storage.BaseAddress}o/{name}?alt=media&token={downloadToken}";
    }

    public DocumentReference AutoUpdate() => throw new NotSupportedException();
}
