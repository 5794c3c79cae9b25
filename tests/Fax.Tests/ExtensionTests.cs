/*
 * Exercises extension management for the company account (user 1): opening a new extension after
 * the uniqueness checks, keeping its password on edit, charging an extension through the partner
 * page in a browser, and the signed account query of the partner interface.
 */
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Tests.Shared;

namespace Fax.Tests;

public class ExtensionTests
{
    [Fact]
    public async Task AdminOpensAnExtensionAfterTheUniquenessChecks()
    {
        using var admin = await FaxSite.SignIn(1);
        // Ticks modulo 9000 plus 1000 gives a four-digit extension from 1000 to 9999, so repeated
        // runs rarely collide.
        var ext = (DateTime.Now.Ticks % 9000 + 1000).ToString();
        await admin.Get("Extension/ExtensionIndex.aspx");
        Assert.Contains("<td class=\"ext\">801</td>", admin.Html);
        await admin.Get("Extension/Extension.aspx?abc=0");
        // The check answers false for an extension already in use (801) and true for an account
        // name not yet taken.
        Assert.False((await admin.Ajax("Extension_Extension", "btnCheckExtension_Click", new { Extension = "801" })).GetBoolean());
        Assert.True((await admin.Ajax("Extension_Extension", "btnCheckUserAccount_Click", new { UserAccount = "ext" + ext })).GetBoolean());
        await admin.Post(new() { ["txtExtension"] = ext, ["txtUserAccountNo"] = "ext" + ext, ["txtUserPassword"] = "pw", ["txtRepeatUserPassword"] = "pw",
            ["txtUserName"] = "Second Extension", ["selSex"] = "2", ["txtEmail"] = "ext2@corp.example", ["BtnOk"] = "BtnOk" });
        Assert.Contains("增加分机成功", admin.Html);
        await admin.Get("Extension/ExtensionIndex.aspx");
        Assert.Contains($"<td class=\"ext\">{ext}</td>", admin.Html);
        Assert.False((await admin.Ajax("Extension_Extension", "btnCheckExtension_Click", new { Extension = ext })).GetBoolean());
        // Singleline lets .*? cross line breaks from the new extension's cell to the first abc=
        // link after it, which carries that user's sequence number.
        var seq = int.Parse(Regex.Match(admin.Html, $">{ext}</td>.*?abc=(\\d+)", RegexOptions.Singleline).Groups[1].Value);
        using (var user = await FaxSite.SignIn(seq)) Assert.Contains("ext" + ext, await user.Get("User/home.aspx"));
        // editing without touching the password keeps it: the browser posts back what the password box shows
        await admin.Get("Extension/Extension.aspx?abc=" + seq);
        // Reads the value the edit page puts into the password box, which is what a browser would
        // post back unchanged.
        var shown = Regex.Match(admin.Html, "value=\"([^\"]*)\" name=\"txtUserPassword\"").Groups[1].Value;
        await admin.Post(new() { ["txtUserPassword"] = shown, ["txtRepeatUserPassword"] = shown, ["txtUserName"] = "Second Extension", ["btnModify"] = "btnModify" });
        await admin.Get("Extension/Extension.aspx?abc=" + seq);
        // The stored value must still be the uppercase hex MD5 of "pw", showing that the posted
        // box value was not hashed a second time.
        Assert.Contains($"value=\"{Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("pw")))}\"", Regex.Match(admin.Html, "<input[^>]*hdPassWord[^>]*>").Value);
    }

    [Fact]
    public async Task CompanyChargesAnExtensionThroughThePartnerPage()
    {
        using var admin = await FaxSite.SignIn(1);
        // in a browser signed in as the admin, the extension list's charge link opens the partner page: amount, recharge and balance query
        using var browser = await FaxSite.SignInBrowser(1, "Extension/ExtensionIndex.aspx");
        await browser.Until("document.querySelector('td.ext')");
        await browser.Eval("[...document.querySelectorAll('tr')].find(r => r.cells[0].innerText == '801').querySelector('a[id*=lkbtn_Charge]').click()");
        string? opened = null;
        // Polls the open pages up to 40 times with 250 ms between tries, about 10 seconds, for the
        // charge page opened for extension 801.
        for (int i = 0; i < 40 && opened == null; i++, await Task.Delay(250))
            opened = (await browser.Pages()).Select(p => (string)p["url"]!).FirstOrDefault(u => u.Contains("/ChargeFaxCompToSub.aspx?") && u.EndsWith("&ext=801"));
        Assert.NotNull(opened);
        // The found address is loaded in the current tab, so the following script calls reach its
        // controls.
        await browser.Eval($"location.href = '{opened}'");
        await browser.Until("window.ddlExt && ddlExt.options[ddlExt.selectedIndex].text == '801'");
        // Clicks the balance button and reads the label in the same evaluation, so the label must
        // be filled by the click itself.
        async Task<decimal> Balance() => decimal.Parse((await browser.Eval("btnBalance.click(); lblBalance.innerText"))!);
        // Replaces alert so that its message is stored in said, and returns said right after the
        // click; this works only if the click raises the alert synchronously.
        Task<string?> Charge(string money) => browser.Eval($"alert = m => said = m; txtMoney.value = '{money}'; btnCharge.click(); said");
        decimal before = await Balance();
        Assert.Equal("充值成功！", await Charge("10"));
        Assert.InRange(await Balance() - before, 9.5m, 10m); // the extension may be sending a fax meanwhile
        Assert.Equal("充值失败！", await Charge("100000")); // more than the company holds
        // the test page's button leads to the partner page
        await admin.Get("InterfaceWeb/FaxExtension/ChargeFaxTest.aspx");
        await admin.Post(new() { ["bt_redirect"] = "分机充值" });
        // The redirect must land on the partner page, checked by the path of the final URL.
        Assert.EndsWith("/ChargeFaxCompToSub.aspx", admin.Url.AbsolutePath);
    }

    [Fact]
    public async Task PartnerAccountQueryNeedsAValidSignature()
    {
        using var admin = await FaxSite.SignIn(1);
        // The session cookies give the id and key that the query URL carries and that the
        // signature covers.
        var id = admin.Cookie("YtSessionID");
        var key = admin.Cookie("YtSessionKey");
        // SetKey turns the product id into the p_jklrw value, which is URL-escaped because it may
        // hold reserved characters.
        var product = (await admin.Ajax("InterfaceWeb.InterfaceWeb_Globals", "SetKey", new { str = "71" })).GetString()!;
        using var hmac = new HMACSHA1(Encoding.UTF8.GetBytes("fax-site-key"));
        // The signature is HMAC-SHA1 over "id|key|71" in uppercase hex, the form the page is
        // expected to compare against s_qwesd.
        var sign = Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes($"{id}|{key}|71")));
        string Url(string s) => $"InterfaceWeb/AccountManage/AccountQue.aspx?i_wert={id}&k_asdz={key}&p_jklrw={Uri.EscapeDataString(product)}&s_qwesd={s}";
        await admin.Get(Url("BAD"));
        Assert.Contains("非法访问", admin.Html);
        Assert.Equal("utf-8", (await admin.Raw(Url("BAD"))).Content.Headers.ContentType?.CharSet); // the refusal has no meta charset
        await admin.Get(Url(sign));
        Assert.Contains("demo_corp", admin.Html);
        Assert.Contains("<option selected=\"selected\" value=\"71\">Fax</option>", admin.Html);
        var seq = Regex.Match(admin.Html, "HidSeqNo\" value=\"([^\"]+)\"").Groups[1].Value;
        await admin.PostPlain("InterfaceWeb/Data/AccountQueData.aspx", new() { ["SeqNo"] = seq, ["productId"] = "71" });
        // The data answer starts with unquoted page and total keys followed by one row, the
        // account with ID 1.
        Assert.StartsWith("{page:1,total:1,rows:[{\"ID\":1", admin.Html);
        // the test page's button builds the signed link (for the keys written in its code)
        await admin.Get("InterfaceWeb/AccountManage/TestAccount.aspx");
        await admin.Post(new() { ["Button1"] = "账户查询" });
        // The same HMAC key signs the placeholder keys written in the test page, so the page and
        // the test must compute the same link.
        Assert.EndsWith("&s_qwesd=" + Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes("YOUR_PRIVATE_KEY|YOUR_USER_KEY|71"))), admin.Url.Query);
    }
}
