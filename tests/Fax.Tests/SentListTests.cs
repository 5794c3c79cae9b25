using System.Net;
using System.Text.RegularExpressions;

namespace Fax.Tests;

public class SentListTests
{
    [Fact]
    public async Task TrashThenResendMovesAFaxBackToTheOutbox()
    {
        using var site = await FaxSite.SignIn(2);
        var number = "0107" + DateTime.Now.Ticks % 10000000;
        await site.SendText(number, "To trash");
        await site.Until("SendFax/SingleSend.aspx?IsDelete=0", h => FaxSite.Sent(h, number));
        await site.Post(new() { [site.InRow(number, "CheckBox2")] = "on", ["putIntoGabage"] = "放入垃圾箱" });
        Assert.DoesNotContain(number, await site.Get("SendFax/SingleSend.aspx?IsDelete=0"));
        await site.Get("SendFax/SingleSend.aspx?IsDelete=1");
        await site.Post(new() { [site.InRow(number, "CheckBox2")] = "on", ["Comim_ReSend"] = "重发" });
        await site.Get("SendFax/SingleSend.aspx?IsDelete=1");
        Assert.False(site.Html.Contains(number), site.Html);
        await site.Until("SendFax/SingleSend.aspx?IsDelete=0", h => FaxSite.Sent(h, number));
    }

    // Sends typed text to a one-line address list as a group batch, then reads its batch number from the given list.
    static async Task<string> SendGroupBatch(FaxSite site, string text, string receiver, string list)
    {
        await site.Get("SendFax/SendFax.aspx");
        await site.Post(new() { ["content"] = "rbText", ["hidtext"] = text, ["txtSendTime"] = "定时发送", ["do_btnSend"] = "true" },
            new() { ["addrFile"] = ("list.txt", FaxSite.Bytes(receiver + "\r\n")) });
        return Regex.Match(await site.Get(list), "GroupSendFaxDetail.aspx\\?BatchNo=(\\w+)").Groups[1].Value;
    }

    [Fact]
    public async Task GroupBatchGoesToTheTrash()
    {
        using var site = await FaxSite.SignIn(2);
        var batch = await SendGroupBatch(site, "Old offer", "Zhou;01088880003", "SendFax/GroupSendFax.aspx?IsDelete=0");
        await site.PostBack(site.InRow(batch, "lbDeleteToGabage"));
        Assert.Contains("成功放入垃圾箱1条记录", site.Html);
        Assert.DoesNotContain(batch, site.Html);
        Assert.Contains(batch, await site.Get("SendFax/GroupSendFax.aspx?IsDelete=1"));
    }

    [Fact]
    public async Task GroupBatchIsResentFromTheListOpenedWithoutTheTrashFlag()
    {
        using var site = await FaxSite.SignIn(2);
        var batch = await SendGroupBatch(site, "Offer again", "Wu;01088880004", "SendFax/GroupSendFax.aspx");
        await site.Until("SendFax/GroupSendFax.aspx", h => Regex.IsMatch(h, ">1/0</td>(?:(?!</tr>).)*" + batch, RegexOptions.Singleline));
        await site.Post(new() { ["__EVENTTARGET"] = site.InRow(batch, "lbResend"), [site.InRow(batch, "R_BatchTypes_")] = "0" });
        Assert.Contains("重发成功1条记录", site.Html);
    }

    [Fact]
    public async Task SentListIsExportedAsASpreadsheet()
    {
        using var site = await FaxSite.SignIn(2);
        await site.SendText("01079990007", "Exported");
        await site.Get("SendFax/SingleSend.aspx?IsDelete=0");
        await site.PostBack(site.InRow("01079990007", "lbFile"));
        Assert.Equal("Exported", site.Html); // the stored file alone: no list page after it
        await site.Get("SendFax/SingleSend.aspx?IsDelete=0");
        await site.Post(new() { ["exporttype"] = "0", ["selexport"] = "导出" });
        Assert.Contains("mso-number-format", site.Html);
        Assert.Contains("01079990007", site.Html);
    }

    [Fact]
    public async Task ForwardedFaxIsSentWithTheReceivedFile()
    {
        using var site = await FaxSite.SignIn(2);
        await site.Get("ReceiveBox/ReceiveFaxList.aspx?IsDelete=0");
        var link = WebUtility.HtmlDecode(Regex.Match(site.Html, "href='\\.\\./(SendFax/TransFax\\.aspx[^']+)'").Groups[1].Value);
        await site.Get(link);
        var f = new Dictionary<string, string> { ["txtLinenum0"] = "01079990003", ["txtExtention0"] = "", ["txtSendTime"] = "定时发送", ["btnSend"] = "转发" };
        for (int i = 1; i < 5; i++) { f["txtLinenum" + i] = ""; f["txtExtention" + i] = ""; }
        await site.Post(f);
        Assert.EndsWith("/showsendinfo1.aspx", site.Url.AbsolutePath);
        await site.Until("SendFax/SingleSend.aspx?IsDelete=0", h => FaxSite.Sent(h, "01079990003", "(?:(?!</tr>).)*recv.2.\\w+\\.tif"));
    }

    [Fact]
    public async Task PreviewRendersTheUploadedFileForTheViewer()
    {
        using var site = await FaxSite.SignIn(2);
        site.Html = "";
        await site.Post(new() { ["txtLinenum0"] = "01079990004" }, new() { ["file0"] = ("note.txt", FaxSite.Bytes("preview me")) }, "BrowseFile/PreviewFile.aspx");
        var file = Regex.Match(site.Html, "TiffViewer\\.Html\\?isSn=0&sourceUrl=([^&]+)&").Groups[1].Value;
        using var page = await site.Raw("TiffViewer.ashx?page=0&file=" + Uri.EscapeDataString(file));
        Assert.Equal("image/png", page.Content.Headers.ContentType!.MediaType);
    }

    [Fact]
    public async Task PreviewRendersTypedTextForTheViewer()
    {
        using var site = await FaxSite.SignIn(2);
        site.Html = "";
        await site.Post(new() { ["txtLinenum0"] = "01079990008", ["content"] = "rbText", ["hidtext"] = "preview text" }, new() { ["file0"] = ("", FaxSite.Bytes("")) }, "BrowseFile/PreviewFile.aspx");
        Assert.Matches("TiffViewer\\.Html\\?isSn=0&sourceUrl=[^&]+&", site.Html);
    }
}
