/*
 * Covers login, password change, the desktop, calendar, phrases, skin and file endpoints through
 * Rpc sessions. Tests use Rpc(null) where they perform the login themselves. Session state lives
 * in each Rpc's cookie container, so cookies such as UserCode and skin are read from it directly.
 * The password test changes zhang's password and sets it back before it ends, which other tests
 * that log in as zhang depend on.
 */
using Xunit;

namespace Supervision.Tests;

public class ShellTests
{
    [Fact]
    public void LoginWithWrongPasswordIsRefused()
    {
        using var rpc = new Rpc(null);
        var r = rpc.Json("LoginSys", "UserLogin", ("userid", "admin"), ("userpsd", "wrong"));
        Assert.False((bool)r["success"]!);
        // A refused login must not leave a UserCode cookie behind.
        Assert.Null(rpc.Cookies.GetCookies(rpc.Http.BaseAddress!)["UserCode"]);
    }

    [Fact]
    public void LoginOfAKeyHolderNeedsTheKey()
    {
        using var rpc = new Rpc(null);
        // With a key serial that isn't the user's, the right password is still refused.
        Assert.False((bool)rpc.Json("LoginSys", "UserLogin", ("userid", "li"), ("userpsd", "123456"), ("userikeysn", "other"))["success"]!);
        Assert.True((bool)rpc.Json("LoginSys", "UserLogin", ("userid", "li"), ("userpsd", "123456"), ("userikeysn", "IK-0003"))["success"]!);
        Assert.Equal("李强", (string)rpc.Json("LoginSys", "GetUserInfoByiKey", ("userid", "li"), ("userikeysn", "IK-0003"))["username"]!);
    }

    [Fact]
    public void ChangePasswordNeedsTheOldOne()
    {
        using var rpc = new Rpc("zhang");
        Assert.False((bool)rpc.Json("LoginSys", "UpdatePsd", ("oldpsd", "bad"), ("newpsd", "x"))["success"]!);
        Assert.True((bool)rpc.Json("LoginSys", "UpdatePsd", ("oldpsd", "123456"), ("newpsd", "abc123"))["success"]!);
        // The constructor asserts that login succeeds, so building and disposing a session checks
        // the new password; the next line restores the old one.
        using (new Rpc("zhang", "abc123")) { }
        Assert.True((bool)rpc.Json("LoginSys", "UpdatePsd", ("oldpsd", "abc123"), ("newpsd", "123456"))["success"]!);
    }

    [Fact]
    public void DesktopMenuFollowsTheUsersRights()
    {
        using var admin = new Rpc();
        using var zhang = new Rpc("zhang");
        Assert.Contains("修改密码", admin.Call("Desktop", "GetDesktopMenu"));
        string menu = zhang.Call("Desktop", "GetDesktopMenu");
        Assert.Contains("线索登记", menu);
        // zhang's menu includes clue registration but not the password item that admin's menu
        // shows.
        Assert.DoesNotContain("修改密码", menu);
    }

    [Fact]
    public void DesktopKeepsShortcutsAndShowsCaseProgress()
    {
        using var rpc = new Rpc();
        rpc.Call("Desktop", "SaveShortCut", ("menuids", "1010,1020"));
        string cuts = rpc.Call("Desktop", "GetShortCut");
        Assert.Contains("线索登记", cuts);
        // Saving the two menu ids 1010 and 1020 must yield a reply reporting a row count of 2.
        Assert.Contains("t_shortcut_rowscount:2", cuts);
        Assert.Contains("王某受贿案", rpc.Call("Desktop", "GetCaseProgress"));
        // The rights reply is script text that must set the FTP server address the desktop uses.
        Assert.Contains("fn_SetFtpServer({_ftpServer : '127.0.0.1'", rpc.Call("Desktop", "GetUserPower"));
        // For the existing id "admin", the proposed new id is "admin1".
        Assert.Equal("admin1", (string)rpc.Json("LoginSys", "GetNewUserid", ("userid", "admin"))["userid"]!);
    }

    [Fact]
    public void CalendarNoteIsAddedAndPutOff()
    {
        using var rpc = new Rpc();
        var add = rpc.Json("Desktop", "Add_Calendar", ("organcode", "3300"), ("userid", "admin"), ("content", "开会"), ("notedate", "2024-05-01"), ("notetime", "09:00"), ("isalert", "1"), ("ispublic", "0"));
        string id = (string)add["noteid"]!;
        Assert.Contains("开会", rpc.Call("Desktop", "Get_Calendar", ("organcode", "3300"), ("userid", "admin"), ("notedate", "2024-05-01")));
        // Update_Calendar gets only the note id and puts the note off: the note made for
        // 2024-05-01 is then found under 2024-05-04, three days later.
        Assert.True((bool)rpc.Json("Desktop", "Update_Calendar", ("organcode", "3300"), ("noteid", id))["success"]!);
        Assert.Contains(id, rpc.Call("Desktop", "Get_Calendar", ("organcode", "3300"), ("userid", "admin"), ("notedate", "2024-05-04")));
    }

    [Fact]
    public void CommonPhrasesAreAddedAndDeleted()
    {
        using var rpc = new Rpc();
        rpc.Call("CustomaryWordsWeb", "AddWord", ("words", "建议立案"));
        Assert.Contains("建议立案", rpc.Call("CustomaryWordsWeb", "GetWords"));
        rpc.Call("CustomaryWordsWeb", "DeleteWord", ("words", "建议立案"));
        // Deleting by the phrase text removes it, so a rerun starts without the phrase.
        Assert.DoesNotContain("建议立案", rpc.Call("CustomaryWordsWeb", "GetWords"));
    }

    [Fact]
    public async Task MainShellOpensAndTheSkinIsKept()
    {
        using var rpc = new Rpc();
        Assert.Contains("id=\"form1\"", await rpc.Http.GetStringAsync("WebAppMain.aspx"));
        Assert.Equal("", rpc.Call("LoginSys", "SetSkin", ("skin", "xtheme-gray")));
        // SetSkin answers with an empty body and stores the skin in a cookie, whose escaped value
        // is read back here.
        Assert.Equal("xtheme-gray", Uri.UnescapeDataString(rpc.Cookies.GetCookies(rpc.Http.BaseAddress!)["skin"]!.Value));
    }

    [Fact]
    public void UnknownClassAnswersFailure()
    {
        using var rpc = new Rpc();
        // An unknown class name gets the same fixed failure text as other refused calls.
        Assert.Equal("{success:false}", rpc.Call("NoSuchClass", "InitUI"));
    }

    [Fact]
    public async Task ExcelExportIsAnAttachment()
    {
        using var rpc = new Rpc();
        var r = await rpc.Http.GetAsync("LoadExportExcel.aspx?Class=LZFileListSetting&Method=ExportLZExcel&headers=姓名,地点&dataindexs=personname,place&title=两指名单");
        // Content-Disposition may sit on the content headers or on the response headers, so both
        // places are checked.
        Assert.Contains("export.xls", r.Content.Headers.ContentDisposition?.ToString() ?? string.Join(";", r.Headers.GetValues("Content-Disposition")));
        Assert.Contains("两指名单", await r.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task FileDownloadResumesFromARange()
    {
        using var rpc = new Rpc();
        byte[] whole = await rpc.Http.GetByteArrayAsync("LoadFile.aspx?file=UploadFiles/jbx.txt");
        // The full download must match the file in the repository byte for byte.
        Assert.Equal(File.ReadAllBytes(Path.Combine(global::Tests.Shared.WebHost.RepoRoot, "001_WebAPP/web/supervision/UploadFiles/jbx.txt")), whole);
        var req = new HttpRequestMessage(HttpMethod.Get, "LoadFile.aspx?file=UploadFiles/jbx.txt");
        // A range starting at byte 3 with no end asks for the rest of the file. The reply must be
        // 206 Partial Content carrying the same bytes minus the first three.
        req.Headers.Range = new System.Net.Http.Headers.RangeHeaderValue(3, null);
        var part = await rpc.Http.SendAsync(req);
        Assert.Equal(206, (int)part.StatusCode);
        Assert.Equal(whole.Skip(3).ToArray(), await part.Content.ReadAsByteArrayAsync());
    }
}
