using System.Text;
using Tests.Shared;
using Xunit;

namespace Host.Tests;

public class RequestModuleTests
{
    [Fact]
    public async Task PostedRequestsAreAnsweredByTheProcessorAndLogged()
    {
        using var http = new HttpClient { BaseAddress = WebHost.Site("httprequest") };
        string vendor = "V" + Guid.NewGuid().ToString("N")[..8];
        async Task<(int, string)> Post(string property, string body)
        {
            var r = await http.PostAsync($"?VendorID={vendor}&propertyID={property}", new StringContent(body, Encoding.UTF8, "text/xml"));
            return ((int)r.StatusCode, await r.Content.ReadAsStringAsync());
        }
        Assert.Equal((200, $"<OTA_HotelAvailRS EchoToken=\"7\" GuestName=\"café 预订\" VendorID=\"{vendor}\" propertyID=\"H1\"><Success /></OTA_HotelAvailRS>"),
            await Post("H1", "<OTA_HotelAvailRQ EchoToken=\"7\" GuestName=\"café 预订\"><AvailRequestSegments /></OTA_HotelAvailRQ>"));
        Assert.Equal((200, $"<OTA_HotelResRS VendorID=\"{vendor}\" propertyID=\"H2\"><Success /></OTA_HotelResRS>"),
            await Post("H2", "<OTA_HotelResRQ><HotelReservations /></OTA_HotelResRQ>"));
        Assert.Equal((400, "Empty request"), await Post("H3", ""));
        string log = File.ReadAllText(Path.Combine(WebHost.RepoRoot, "001_WebAPP/web/httprequest/WebApp.log"));
        Assert.Contains($"A request came in for {vendor}/H2", log);
        Assert.Contains("Request: <OTA_HotelResRQ><HotelReservations /></OTA_HotelResRQ>", log);
        Assert.Contains($"A request came in for {vendor}/H3", log);
        Assert.Contains("Status Code: 400, Empty request", log);
    }
}
