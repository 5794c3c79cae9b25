/*
 * Exercises petition and clue records through the site's Class/Method service calls, each test
 * using its own signed-in Rpc session. Save wraps a call whose reply must report success and
 * returns the new record's id. Later calls use that id to list, open, move or report the record.
 * Titles with a fresh GUID keep queries to one run's records, while other tests work on fixed ids
 * such as 1 that must already exist on the site.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace Supervision.Tests;

public class PetitionClueTests
{
    private static string Save(Rpc rpc, string cls, string method, params (string, string)[] form)
    {
        // On failure the whole reply becomes the assertion message, so the server's answer shows
        // in the test output.
        var r = rpc.Json(cls, method, form);
        Assert.True((bool)r["success"]!, r.ToString());
        return (string)r["id"]!;
    }

    [Fact]
    public void PetitionIsRegisteredListedAndOpened()
    {
        using var rpc = new Rpc();
        string title = "反映钱某公车私用" + Guid.NewGuid().ToString("N");
        string id = Save(rpc, "XFSetting", "SaveXF", ("title", title), ("xfdate", "2024-06-01"), ("xfperson", "匿名"));
        // The same title with an unparseable date is refused, so the first save stays the only
        // match for the query below.
        Assert.False((bool)rpc.Json("XFSetting", "SaveXF", ("title", title), ("xfdate", "notadate"))["success"]!);
        var list = rpc.Json("XFListSetting", "GetListData", ("query", title), ("start", "0"), ("limit", "10"));
        // The GUID in the title means exactly one record matches, so both the list total and the
        // separate count call give 1.
        Assert.Equal(1, (int)list["totalCount"]!);
        Assert.Equal("1", rpc.Call("XFListSetting", "InitUICount", ("query", title)));
        Assert.Equal(title, (string)rpc.Json("XFSetting", "InitUI", ("id", id))["data"]!["title"]!);
    }

    [Fact]
    public void PetitionIsMatchedToAPersonAndMarkedRepeated()
    {
        using var rpc = new Rpc();
        Save(rpc, "XFMatchedSetting", "SaveMatched", ("title", "王某匹配"), ("personid", "1"), ("xfid", "1"));
        Assert.Contains("王某匹配", rpc.Call("XFMatchedListSetting", "GetListData", ("query", "王某匹配")));
        Save(rpc, "XFRepeatedSetting", "SaveXFRepeated", ("title", "重复件"), ("xfid", "1"), ("repeatxfid", "3"));
        var rep = rpc.Json("XFRepeatedListSetting", "GetListData", ("query", "重复件"));
        // The repeated-petition list must return the repeat link as saved, with repeatxfid 3 on
        // the first row.
        Assert.Equal("3", (string)rep["tbl_xf_repeated"]![0]!["repeatxfid"]!);
    }

    [Fact]
    public void PetitionReportCountsByDate()
    {
        using var rpc = new Rpc();
        // Petitions saved by the first test are dated 2024-06-01, outside this February range, so
        // they never change the expected single row with count "2".
        var rows = (JArray)rpc.Json("XFReportByDateSetting", "GetListData", ("datefrom", "2024-02-01"), ("dateto", "2024-02-28"))["tab_person_xf"]!;
        Assert.Single(rows);
        Assert.Equal("2", (string)rows[0]["xfcount"]!);
    }

    [Fact]
    public void ClueGoesThroughDisposalToTheClueFiles()
    {
        using var admin = new Rpc();
        using var zhang = new Rpc("zhang");
        string id = Save(admin, "ClueRegSetting", "SaveClueReg", ("title", "孙某违规收礼线索"), ("cluecode", "X2024009"));
        Assert.Contains("孙某违规收礼线索", admin.Call("ClueRegListSetting", "GetListData", ("query", "孙某")));
        // Sending the clue on with nextuser "0002" puts it in the ClueRegDone state. After that, a
        // second GoNext without a next user and a delete are both refused.
        Assert.Equal("ClueRegDone", (string)admin.Json("ClueRegSetting", "GoNext", ("id", id), ("nextuser", "0002"))["flowstate"]!);
        Assert.False((bool)admin.Json("ClueRegSetting", "GoNext", ("id", id))["success"]!);
        Assert.False((bool)admin.Json("ClueRegSetting", "ClueRegDeleted", ("id", id))["success"]!);
        // The clue must now wait on zhang's desk. After zhang saves an opinion and calls GoNext,
        // the flow state is "end", the clue leaves that desk, and the opinion shows in the clue
        // files.
        Assert.Contains(id, zhang.Call("Desktop", "GetWaitingWork"));
        Assert.True((bool)zhang.Json("ClueRegDoneSetting", "Save", ("id", id), ("opinion", "建议初核"))["success"]!);
        Assert.Equal("end", (string)zhang.Json("ClueRegDoneSetting", "GoNext", ("id", id))["flowstate"]!);
        Assert.DoesNotContain(id, zhang.Call("Desktop", "GetWaitingWork"));
        Assert.Contains("建议初核", admin.Call("ClueFileListSetting", "GetListData", ("query", "孙某")));
    }

    [Fact]
    public void ClueStepIsDelegatedAndCompleted()
    {
        using var rpc = new Rpc();
        // The test starts and ends with no delegate on clue 1, so it leaves that record as it
        // found it and can run again.
        Assert.False((bool)rpc.Json("ClueRegDoneSetting", "ExistsDelegate", ("id", "1"))["exists"]!);
        rpc.Call("ClueRegDoneSetting", "SetDelegate", ("id", "1"), ("touser", "0002"));
        Assert.Equal("0002", (string)rpc.Json("ClueRegDoneSetting", "ExistsDelegate", ("id", "1"))["touser"]!);
        Assert.True((bool)rpc.Json("ClueRegDoneSetting", "CompleteDelegate", ("id", "1"))["success"]!);
        Assert.False((bool)rpc.Json("ClueRegDoneSetting", "ExistsDelegate", ("id", "1"))["exists"]!);
    }

    [Fact]
    public void ClueAttachmentsAndDepartmentsAreListed()
    {
        using var rpc = new Rpc();
        Assert.Equal("1", rpc.Call("ClueRegSetting", "GetClueRegAttachmentCount", ("id", "1")));
        // The attachment count for clue 1 must agree between the text call and the JSON call: both
        // report 1.
        Assert.Equal(1, (int)rpc.Json("ClueRegSetting", "GetAttachData", ("id", "1"))["t_attachment"]!);
        Assert.Contains("案件审理室", rpc.Call("ClueRegDoneSetting", "GetVerifyDepart"));
        Assert.Contains("通报批评", rpc.Call("ClueRegSetting", "GetPersonAwardpunishList", ("personid", "1")));
    }

    [Fact]
    public void ClueIsReportedToTheUnitAbove()
    {
        // There is no automatic login here, because this user must log in with the key serial,
        // which the constructor doesn't send.
        using var liKey = new Rpc(null);
        Assert.True((bool)liKey.Json("LoginSys", "UserLogin", ("userid", "li"), ("userpsd", "123456"), ("userikeysn", "IK-0003"))["success"]!);
        string id = Save(liKey, "ClueRegSetting", "SaveClueReg", ("title", "区里线索"));
        Assert.True((bool)liKey.Json("ClueFileListSetting", "ReportClue", ("id", id))["success"]!);
        using var admin = new Rpc();
        Assert.Contains("区里线索", admin.Call("ClueRegListSetting", "GetListData", ("query", "区里")));
        // Once the reported clue is in admin's list, admin's own attempt to report it again is
        // refused.
        Assert.False((bool)admin.Json("ClueFileListSetting", "ReportClue", ("id", id))["success"]!);
    }

    [Fact]
    public void ClueReceiptFormAndSupervisionClueRecords()
    {
        using var rpc = new Rpc();
        string id = Save(rpc, "ClueRecordDetailSetting", "SaveClueRecordDetail", ("title", "督办线索回执"), ("cluecode", "D001"));
        Assert.Equal("D001", (string)rpc.Json("ClueRecordDetailSetting", "InitUI", ("id", id))["data"]!["cluecode"]!);
        Assert.Contains("督办线索回执", rpc.Call("SupervisionClueRecordSetting", "GetListData"));
    }
}
