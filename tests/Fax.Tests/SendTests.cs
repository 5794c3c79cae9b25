using System.Text.RegularExpressions;
using Tests.Shared;

namespace Fax.Tests;

public class SendTests
{
    static Dictionary<string, string> Numbers(string first)
    {
        var f = new Dictionary<string, string> { ["txtLinenum0"] = first, ["txtExtention0"] = "" };
        for (int i = 1; i < 5; i++) { f["txtLinenum" + i] = ""; f["txtExtention" + i] = ""; }
        f["txtSendTime"] = "定时发送";
        f["do_btnSend"] = "true";
        return f;
    }

    [Fact]
    public async Task TypedTextFaxIsQueuedThenSentByTheFaxServer()
    {
        using var site = await FaxSite.SignIn(2);
        await site.Get("SendFax/SendSingleFax.aspx");
        var f = Numbers("01077770001");
        f["content"] = "rbText";
        f["hidtext"] = "Price list";
        await site.Post(f);
        Assert.EndsWith("/showsendinfo1.aspx", site.Url.AbsolutePath);
        await Record.ExceptionAsync(() => site.Post(new() { ["Button1"] = "查看发送中的传真" })); // the page it leads to is not in the product
        Assert.EndsWith("/SendFax/sendingfax.aspx", site.Url.AbsolutePath);
        var html = await site.Until("SendFax/SingleSend.aspx?IsDelete=0", h => FaxSite.Sent(h, "01077770001"));
        Assert.Contains(".html</a>", html);
    }

    [Fact]
    public async Task UploadedFileFaxIsSent()
    {
        using var site = await FaxSite.SignIn(2);
        await site.Get("SendFax/SendSingleFax.aspx");
        var f = Numbers("01077770002");
        f["content"] = "rbFile";
        await site.Post(f, new() { ["file0"] = ("offer.txt", FaxSite.Bytes("offer")) });
        Assert.EndsWith("/showsendinfo1.aspx", site.Url.AbsolutePath);
        await site.Until("SendFax/SingleSend.aspx?IsDelete=0", h => FaxSite.Sent(h, "01077770002"));
    }

    [Fact]
    public async Task GroupSendReachesEveryMemberOfTheGroup()
    {
        using var site = await FaxSite.SignIn(2);
        await site.Get("SendFax/SendFax.aspx");
        Assert.Contains("Customers(6条)", site.Html);
        await site.Post(new() { ["Hid_Excel"] = "1", ["Hid_ExcelText"] = "Customers", ["content"] = "rbText", ["hidtext"] = "Group notice",
            ["txtSendTime"] = "定时发送", ["do_btnSend"] = "true" }, new() { ["addrFile"] = ("", FaxSite.Bytes("")) });
        Assert.EndsWith("/showsendinfo1.aspx", site.Url.AbsolutePath);
        var list = await site.Get("SendFax/GroupSendFax.aspx?IsDelete=0");
        var batch = Regex.Match(list, "<td>Customers</td>.*?GroupSendFaxDetail.aspx\\?BatchNo=(\\w+)", RegexOptions.Singleline).Groups[1].Value;
        await site.Until("SendFax/GroupSendFaxDetail.aspx?BatchNo=" + batch, h => Regex.Matches(h, "<td>1</td><td>1</td><td>1000</td>").Count == 6);
        Assert.Contains("01066660007", site.Html);
    }

    [Fact]
    public async Task ImportedNumberListIsSent()
    {
        using var site = await FaxSite.SignIn(2);
        await site.Get("SendFax/SendFax.aspx");
        await site.Post(new() { ["content"] = "rbText", ["hidtext"] = "List notice", ["txtSendTime"] = "定时发送", ["do_btnSend"] = "true" },
            new() { ["addrFile"] = ("list.txt", FaxSite.Bytes("Wang;01088880001\r\nLi;01088880002\r\n")) });
        Assert.EndsWith("/showsendinfo1.aspx", site.Url.AbsolutePath);
        await site.Until("SendFax/GroupSendFax.aspx?IsDelete=0", h => h.Contains(">2/0</td>"));
    }

    [Fact]
    public async Task EmptyFaxNumberIsRefusedByThePageBeforeSendingOrPreviewing()
    {
        using var browser = await FaxSite.SignInBrowser(2, "SendFax/SendSingleFax.aspx");
        await browser.Eval("window.messages = []; alert = m => messages.push(m); rbText.checked = true; hidtext.value = 'No number';"
            + "document.querySelector('[value=发送]').click(); document.querySelector('[value=预览]').click()");
        await Task.Delay(1000);
        Assert.Equal("请输入传真号码！|请输入传真号码！", await browser.Eval("messages.join('|')"));
        Assert.Single(await browser.Pages());
        Assert.Equal("/SendFax/SendSingleFax.aspx", await browser.Eval("location.pathname"));
    }
}
