/*
 * Calls the site's other endpoints without logging in: an ASMX GET, an ashx handler, two WCF
 * services over SOAP and a page that echoes posted data. The echo tests check that input comes
 * back HTML-encoded.
 */
using System.Text;
using Xunit;

namespace Supervision.Tests;

public class ServiceTests
{
    private static async Task<string> Soap(Rpc rpc, string svc, string op, string args)
    {
        // Builds a SOAP 1.1 envelope whose operation element has no namespace. The quoted
        // SOAPAction header names the service and operation as "urn:svc/op", and the body is
        // posted to the service's .svc address.
        var body = new StringContent($"<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><{op}>{args}</{op}></s:Body></s:Envelope>", Encoding.UTF8, "text/xml");
        body.Headers.Add("SOAPAction", $"\"urn:{svc}/{op}\"");
        return await (await rpc.Http.PostAsync(svc + ".svc", body)).Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task AsmxHelloWorldEchoesTheAge()
    {
        using var rpc = new Rpc(null);
        // The age passed in the query must come back as the content of an int element.
        Assert.Contains(">7</int>", await rpc.Http.GetStringAsync("MyService.asmx/HelloWorld?Age=7"));
    }

    [Fact]
    public async Task HandlerEchoesTheBody()
    {
        using var rpc = new Rpc(null);
        var r = await rpc.Http.PostAsync("MyHandler.ashx", new StringContent("a=<b>"));
        Assert.Equal("stream: a=&lt;b&gt;<br/>", await r.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task PersonServiceGivesThePageOfItsIndex()
    {
        using var rpc = new Rpc(null);
        // With a page size of 5, index 2 must hold alice and index 1 must hold fiona, so the test
        // pins which records each index returns.
        Assert.Contains("alice", await Soap(rpc, "PersonService", "GetPersonList", "<a>1</a><pageIndex>2</pageIndex><pageSize>5</pageSize>"));
        Assert.Contains("fiona", await Soap(rpc, "PersonService", "GetPersonList", "<a>1</a><pageIndex>1</pageIndex><pageSize>5</pageSize>"));
    }

    [Fact]
    public async Task ProxyServiceAnswersEmpty()
    {
        using var rpc = new Rpc(null);
        Assert.Contains("<DoActionResult></DoActionResult>", await Soap(rpc, "ProxyService", "DoAction", "<data>x</data>"));
    }

    [Fact]
    public async Task PostedDataIsEchoedEncoded()
    {
        using var rpc = new Rpc(null);
        var r = await rpc.Http.PostAsync("ProcessPostData.aspx", new FormUrlEncodedContent(new Dictionary<string, string> { ["data"] = "<x>" }));
        Assert.Contains("&lt;x&gt;", await r.Content.ReadAsStringAsync());
    }
}
