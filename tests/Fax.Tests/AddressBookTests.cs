/*
 * Checks the address book pages as user 2: opening a group shows its members, the contact list
 * pages to a second page, and the group contact page switches groups and pages while keeping
 * counts per group.
 */
using System.Text.RegularExpressions;

namespace Fax.Tests;

public class AddressBookTests
{
    [Fact]
    public async Task GroupsOpenToTheirMembers()
    {
        using var site = await FaxSite.SignIn(2);
        await site.Get("SendFax/NewAddressBook.aspx");
        // Picks the first group's image button from the rendered DataList; posting its name with
        // .x and .y coordinates is how a browser submits an image button click.
        var open = Regex.Match(site.Html, "name=\"(DataListGroup\\$ctl\\d+\\$ImageButton1)\"").Groups[1].Value;
        await site.Post(new() { [open + ".x"] = "1", [open + ".y"] = "1" });
        Assert.Contains("Li Lei 01066660001 Alpha Ltd", site.Html);
    }

    [Fact]
    public async Task ContactsPageMovesToPageTwo()
    {
        using var site = await FaxSite.SignIn(2);
        await site.Get("SendFax/NewAddressBook_Single.aspx");
        Assert.DoesNotContain("Zhao Min", site.Html);
        await site.PostBack("AspNetPager1", "2");
        Assert.Contains("Zhao Min 01066660007", site.Html);
        Assert.DoesNotContain("Li Lei", site.Html);
    }

    [Fact]
    public async Task GroupContactsComeFromTheAddressBookService()
    {
        using var site = await FaxSite.SignIn(2);
        for (int i = 0; i < 3; i++) await site.Get("SendFax/GroupContactor.aspx"); // each opening calls the service
        Assert.Contains("<option selected=\"selected\" value=\"1\">Customers</option>", site.Html);
        Assert.Contains("<td>Li Lei</td><td>01066660001</td><td>Alpha Ltd</td>", site.Html);
        // Posting ddlGroup as the event target stands for the dropdown's postback after choosing
        // group 3.
        await site.Post(new() { ["__EVENTTARGET"] = "ddlGroup", ["ddlGroup"] = "3" });
        Assert.Contains("<td>Partner 10</td>", site.Html);
        // The group is posted again with the pager event, so page 2 is asked for within group 3.
        await site.Post(new() { ["__EVENTTARGET"] = "AspNetPager1", ["__EVENTARGUMENT"] = "2", ["ddlGroup"] = "3" });
        Assert.Contains("<td>Partner 11</td>", site.Html);
        Assert.DoesNotContain("<td>Partner 01</td>", site.Html);
        // Another group starts at its own page 1, with its own counts; back to Partners, page 1 again.
        await site.Post(new() { ["__EVENTTARGET"] = "ddlGroup", ["ddlGroup"] = "1" });
        Assert.Contains("<td>Li Lei</td>", site.Html);
        // Group 1 shows a total of 6 records, 1 page and current page 1, even though group 3 had
        // just been on page 2.
        Assert.Contains("记录总数：<font color=\"blue\"><b>6</b></font> 总页数：<font color=\"blue\"><b>1</b></font> 当前页：<font color=\"red\"><b>1</b>", site.Html);
        await site.Post(new() { ["__EVENTTARGET"] = "ddlGroup", ["ddlGroup"] = "3" });
        Assert.Contains("<td>Partner 01</td>", site.Html);
        Assert.DoesNotContain("<td>Partner 11</td>", site.Html);
    }
}
