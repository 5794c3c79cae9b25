namespace Fax.Tests;

/// <summary>One call into each group of the middle tier (Fax.BLL) against the seeded database, through the site.</summary>
public class MiddleTierTests
{
    [Fact]
    public async Task EachGroupAnswersFromTheDatabase()
    {
        using var site = await FaxSite.SignIn(2);
        // users (UserParameter_SetBl)
        Assert.Contains("user@mail.example", (await site.Ajax("UserAjax", "GetUserSetBasicInfo")).GetString());
        // receiving (Fax_Recv_BillBl)
        Assert.Equal("Quotation", (await site.Ajax("ReceiveFaxAjax", "GetSubject", new { faxType = "rec", SysID = "1" })).GetString());
        // address book (Fax_SingleSend_Addr)
        await site.Get("SendFax/NewAddressBook.aspx");
        Assert.Contains("class=\"group\">Customers", site.Html);
        // bills and accounts (Fax_MoreServiceBll, User_LoginBl)
        await site.Get("MoreService/Bills.aspx");
        Assert.Contains($"<option selected=\"selected\" value=\"{DateTime.Now.Year}\">", site.Html);
        Assert.True((await site.Ajax("SessionInfo", "GetBalance")).GetDecimal() > 0);
        // sending (Fax_Send_BillBl): the user's sender settings fill the send form
        await site.Get("SendFax/SendSingleFax.aspx");
        Assert.Contains("id=\"hdResendTime\" type=\"hidden\" value=\"1\"", site.Html);
    }
}
