/*
 * Checks the company account (user 1) against its extension (user 3): faxes sent by the extension
 * appear in the admin's lists, the outbox status filter survives a refresh, and a group send by
 * the extension waits until the admin approves its batch.
 */
using System.Text.RegularExpressions;

namespace Fax.Tests;

public class EnterpriseTests
{
    [Fact]
    public async Task AdminSeesTheExtensionsFaxes()
    {
        // The extension's session is disposed before the admin signs in, so the two sessions never
        // overlap in this test.
        using (var ext = await FaxSite.SignIn(3))
        {
            Assert.Contains("demo_ext", await ext.Get("User/home.aspx"));
            await ext.SendText("01079990005", "From the extension");
        }
        using var admin = await FaxSite.SignIn(1);
        await admin.Until("SendFax/SingleSendE.aspx", h => Regex.IsMatch(h, "<td>801</td><td>demo_ext</td><td>01079990005</td>"));
        await admin.Get("ReceiveBox/ReceiveFaxListP.aspx?IsDelete=0");
        Assert.Contains("<td>Invoice</td>", admin.Html);
    }

    [Fact]
    public async Task StatusFilterOfTheExtensionsOutboxStaysOnRefresh()
    {
        using var admin = await FaxSite.SignIn(1);
        await admin.Get("SendFax/SingleSendE1.aspx");
        await admin.PostBack("faild");
        await admin.PostBack("resf");
        Assert.Contains("当前查看的标记是：发送失败", admin.Html);
    }

    [Fact]
    public async Task GroupSendWaitsForApproval()
    {
        using var ext = await FaxSite.SignIn(3);
        await ext.Get("SendFax/SendFax.aspx");
        Assert.Contains("Suppliers(1条)", ext.Html);
        // Sends to the Suppliers group (Hid_Excel 2) with an empty address file, as a browser
        // posts the form when no file is chosen.
        await ext.Post(new() { ["Hid_Excel"] = "2", ["Hid_ExcelText"] = "Suppliers", ["content"] = "rbText", ["hidtext"] = "Needs approval",
            ["chkConcelPageLimit"] = "on", ["txtSendTime"] = "定时发送", ["do_btnSend"] = "true" }, new() { ["addrFile"] = ("", FaxSite.Bytes("")) });
        var batch = Regex.Match(await ext.Get("SendFax/GroupSendFax.aspx?IsDelete=0"), "GroupSendFaxDetail.aspx\\?BatchNo=(\\w+)").Groups[1].Value;
        // After 2.5 seconds the batch must still show 0/0, since nothing may be sent before
        // approval.
        await Task.Delay(2500);
        Assert.Contains(">0/0</td>", await ext.Get("SendFax/GroupSendFax.aspx?IsDelete=0"));

        using var admin = await FaxSite.SignIn(1);
        await admin.Get("GroupSendFax_Audit.aspx");
        // InRow locates the approve button in the row of this batch, not in any other pending
        // batch.
        await admin.PostBack(admin.InRow(batch, "lkbtn_ok"));
        Assert.Contains("审核已通过", admin.Html);
        await ext.Until("SendFax/GroupSendFaxDetail.aspx?BatchNo=" + batch, h => h.Contains("01066660003"));
    }
}
