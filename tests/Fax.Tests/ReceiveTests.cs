using System.Net;
using System.Text.RegularExpressions;
using Tests.Shared;

namespace Fax.Tests;

public class ReceiveTests
{
    [Fact]
    public async Task ReceivedFaxIsListedViewedAndDownloaded()
    {
        using var site = await FaxSite.SignIn(2);
        await site.Get("ReceiveBox/ReceiveFaxList.aspx?IsDelete=0");
        Assert.Contains(">Quotation<", site.Html);
        var file = Regex.Match(site.Html, "sourceUrl=([^&]+)&").Groups[1].Value;
        using var page = await site.Raw($"TiffViewer.ashx?file={file}&page=0");
        Assert.Equal("image/png", page.Content.Headers.ContentType!.MediaType);
        var download = WebUtility.HtmlDecode(Regex.Match(site.Html, "href='\\.\\./(BrowseFile/UpDownFiles\\.aspx[^']+)'").Groups[1].Value);
        using var body = await site.Raw(download);
        var bytes = await body.Content.ReadAsByteArrayAsync();
        Assert.True(bytes.Length > 100 && bytes[0] == (byte)'I' && bytes[1] == (byte)'I', "a TIFF file");
    }

    [Fact]
    public async Task ViewedFaxLeavesTheUnreadViewAndTrashedFaxTheInbox()
    {
        using var site = await FaxSite.SignIn(2);
        await site.Get("ReceiveBox/ReceiveFaxList.aspx?IsDelete=0");
        var id = Regex.Match(site.Html, "<td>01066660002</td>(?:(?!</tr>).)*UpdateFaxViewSts\\('(\\d+)'\\)", RegexOptions.Singleline).Groups[1].Value;
        await site.Ajax("ReceiveFaxAjax", "UpdateFaxViewSts", new { sysID = id });
        await site.PostBack("btnNoRead");
        Assert.DoesNotContain(">Catalogue<", site.Html);
        await site.Post(new() { ["hidList"] = "&nbsp;," + id, ["btnDele"] = "放入垃圾箱" });
        Assert.DoesNotContain(">Catalogue<", await site.Get("ReceiveBox/ReceiveFaxList.aspx?IsDelete=0"));
        Assert.Contains(">Catalogue<", await site.Get("ReceiveBox/ReceiveFaxList.aspx?IsDelete=1"));
    }

    [Fact]
    public async Task ViewerSavesTheAnnotatedFaxUnderTheFileRootOnly()
    {
        using var http = new HttpClient { BaseAddress = WebHost.Site("fax") };
        var path = $"notes/{Guid.NewGuid():N}/page.tif";
        using var saved = await http.PostAsync("UpLoadStreamHandler.ashx?savepath=" + path, new ByteArrayContent(FaxSite.Bytes("II*annotated")));
        Assert.StartsWith("ok:", await saved.Content.ReadAsStringAsync());
        var file = Path.Combine(WebHost.RepoRoot, "host/run/fax-files", path);
        Assert.Equal("II*annotated", File.ReadAllText(file));
        Directory.Delete(Path.GetDirectoryName(file)!, true);
        using var refused = await http.PostAsync("UpLoadStreamHandler.ashx?savepath=../outside.tif", new ByteArrayContent(FaxSite.Bytes("x")));
        Assert.StartsWith("error:", await refused.Content.ReadAsStringAsync());
        Assert.False(File.Exists(Path.Combine(WebHost.RepoRoot, "host/run/outside.tif")));
    }
}
