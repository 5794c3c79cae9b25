using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Supervision.Tests;

public class CaseTests
{
    /// <summary>
    /// Saves through the RPC, requires success and returns the new record's id.
    /// </summary>
    private static string New(Rpc rpc, string cls, string method, params (string, string)[] form)
    {
        var r = rpc.Json(cls, method, form);
        Assert.True((bool)r["success"]!, r.ToString());
        return (string)r["id"]!;
    }

    /// <summary>
    /// A reply without flowstate becomes "refused", so a refused step can be compared as text.
    /// </summary>
    private static string Next(Rpc rpc, string cls, string id, string method = "GoNext") => (string?)rpc.Json(cls, method, ("id", id))["flowstate"] ?? "refused";

    /// <summary>
    /// An 8-character suffix makes searches by this value match only this run's records.
    /// </summary>
    private static string Unique(string s) => s + Guid.NewGuid().ToString("N")[..8];

    [Fact]
    public void CaseMovesFromLeaderAssignmentToFilingAndBack()
    {
        using var rpc = new Rpc();
        string title = Unique("钱某案");
        string id = New(rpc, "CaseMemberSetting", "Save", ("title", title), ("casename", title));
        Assert.Equal("VerifyApply", Next(rpc, "CaseMemberSetting", id));
        // Advancing through a class that is not the current step is refused.
        Assert.Equal("refused", Next(rpc, "FormalApplySetting", id));
        Assert.Equal("FormalApply", Next(rpc, "VerifyApplySetting", id));
        Assert.Contains(title, rpc.Call("CaseHandlingSetting", "GetListData", ("query", title)));
        // GoBack returns the case one step, and it can then go forward again.
        Assert.Equal("VerifyApply", Next(rpc, "FormalApplySetting", id, "GoBack"));
        Assert.Equal("FormalApply", Next(rpc, "VerifyApplySetting", id));
        Assert.Equal("Formal", Next(rpc, "FormalApplySetting", id));
        Assert.Equal("end", Next(rpc, "FormalSetting", id));
        // A FormalApply2 record runs its own flow, starting from its own save.
        Assert.Equal("FormalDicision2", Next(rpc, "FormalApply2Setting", New(rpc, "FormalApply2Setting", "Save", ("title", title))));
    }

    [Fact]
    public void JudgingRunsItsStepsAndTheCaseShowsInTheJudgingList()
    {
        using var rpc = new Rpc();
        string id = New(rpc, "JudgeSetting", "Save", ("title", "审理"), ("caseid", "2"));
        string[] steps = { "JudgeSetting", "JudgePreAuditSetting", "JudgeReportPreAuditSetting", "JudgeReportAuditSetting", "JudgeDepartMeetingSetting", "JudgeCommitteeMeetingSetting", "JudgePunishAuditSetting", "JudgePunishExecuteSetting" };
        for (int i = 0; i < steps.Length; i++)
            Assert.Equal(i + 1 < steps.Length ? steps[i + 1].Replace("Setting", "") : "end", Next(rpc, steps[i], id));
        Assert.Contains("赵某挪用公款案", rpc.Call("CaseJudgingSetting", "GetListData"));
        Assert.Contains("收受礼金", rpc.Call("JudgePunishExecuteSetting", "GetCrimeType", ("parentcode", "02"), ("nlevel", "2")));
        string detain = New(rpc, "JudgeDetainAuditSetting", "Save", ("title", "司法拘留"));
        Assert.Equal("JudgeDetainExecute", Next(rpc, "JudgeDetainAuditSetting", detain));
        Assert.Equal("end", Next(rpc, "JudgeDetainExecuteSetting", detain));
    }

    [Fact]
    public void MeasureFileRunsTakeExtendRelieveAndCancelsAnExtension()
    {
        using var rpc = new Rpc();
        string name = Unique("刘某");
        string id = New(rpc, "LZFileSetting", "Save", ("personname", name), ("place", "留置点"));
        Assert.Contains(name, rpc.Call("LZAuditListSetting", "GetListData"));
        Assert.Equal(name, (string)JObject.Parse(rpc.Call("LZFileSetting", "GetNode", ("lgmenu", "使用“两指”措施呈批表"), ("id", id)))["data"]!["personname"]!);
        Assert.Equal("LZTakeRecord", Next(rpc, "LZTakeAuditSetting", id));
        Assert.Equal("LZExtendAudit", Next(rpc, "LZTakeRecordSetting", id));
        Assert.True((bool)rpc.Json("LZFileSetting", "CancelExtend", ("id", id))["success"]!);
        // A second cancel in a row is refused.
        Assert.False((bool)rpc.Json("LZFileSetting", "CancelExtend", ("id", id))["success"]!);
        // After the cancel, the take record leads to the extension audit again.
        Assert.Equal("LZExtendAudit", Next(rpc, "LZTakeRecordSetting", id));
        Assert.Equal("LZExtendRecord", Next(rpc, "LZExtendAuditSetting", id));
        Assert.Equal("LZRelieveRecord", Next(rpc, "LZExtendRecordSetting", id));
        Assert.Equal("end", Next(rpc, "LZRelieveRecordSetting", id));
        Assert.Contains(name, rpc.Call("LZFileListSetting", "GetListData", ("query", name)));
        Assert.True((bool)rpc.Json("LZFileSetting", "Delete", ("id", id))["success"]!);
        Assert.DoesNotContain(name, rpc.Call("LZFileListSetting", "GetListData", ("query", name)));
    }

    [Fact]
    public void DetentionFileRunsItsSteps()
    {
        using var rpc = new Rpc();
        string name = Unique("陈某");
        string id = New(rpc, "LGFileSetting", "Save", ("personname", name));
        Assert.Contains(name, rpc.Call("LGAuditListSetting", "GetListData"));
        Assert.Contains("王某", rpc.Call("LGFileSetting", "GetPersonInfo", ("personid", "1")));
        // A fresh file cannot take this step yet.
        Assert.Equal("refused", Next(rpc, "LGTakeRecordSetting", id));
        Assert.Contains(name, rpc.Call("LGFileListSetting", "GetListData", ("query", name)));
        Assert.Contains("姓名", rpc.Http.GetStringAsync("LoadExportExcel.aspx?Class=LGFileListSetting&Method=ExportLGExcel&headers=%E5%A7%93%E5%90%8D&dataindexs=personname&title=LG").Result);
    }

    [Fact]
    public void TransferAndSupervisionFilesRunTheirSteps()
    {
        using var rpc = new Rpc();
        string t = New(rpc, "TransferApplySetting", "Save", ("title", "移送"));
        Assert.Equal("TransferRegist", Next(rpc, "TransferApplySetting", t));
        Assert.Equal("TransferReceive", Next(rpc, "TransferRegistSetting", t));
        Assert.Equal("end", Next(rpc, "TransferReceiveSetting", t));
        string title = Unique("移送函");
        string f = New(rpc, "TransferFileSetting", "SaveTransferFile", ("title", title), ("receiveunit", "2"));
        Assert.Contains("区纪委", rpc.Call("TransferFileSetting", "GetReceiveUnit"));
        Assert.Equal("TransferFileSPJG", Next(rpc, "TransferFileSetting", f));
        Assert.Equal("end", Next(rpc, "TransferFileListSetting", f));
        Assert.Contains(title, rpc.Call("TransferFileListSetting", "GetListData", ("query", title)));
        string s = New(rpc, "SuperviseFileSetting", "SaveSuperviseFile", ("title", title));
        Assert.Contains("管理员", rpc.Call("SuperviseFileSetting", "GetLeader"));
        Assert.Equal("SuperviseFileSPJG", Next(rpc, "SuperviseFileSetting", s));
        Assert.Equal("end", Next(rpc, "SuperviseFileListSetting", s));
        string simple = New(rpc, "SuperviseFileSimpleSetting", "SaveSuperviseFileSimple", ("title", title));
        Assert.Contains(title, rpc.Call("SuperviseFileSimpleListSetting", "GetListData", ("query", title)));
        Assert.True((bool)rpc.Json("SuperviseFileSimpleSetting", "FileDeleted", ("id", simple))["success"]!);
    }

    [Fact]
    public void CaseDiaryAnalysisAndRecommendationsAreKeptPerCase()
    {
        using var rpc = new Rpc();
        string title = Unique("进展");
        New(rpc, "CaseDiarySetting", "SaveCaseDiary", ("title", title), ("caseid", "1"), ("diarydate", "2024-05-01"));
        Assert.Contains(title, rpc.Call("CaseDiaryListSetting", "GetListData", ("query", title)));
        Assert.Contains("王某受贿案", rpc.Call("CaseDiaryListSetting", "GetCase"));
        New(rpc, "CaseAnalyseSetting", "SaveCaseAnalyse", ("title", title), ("caseid", "1"));
        Assert.Contains(title, rpc.Call("CaseAnalyseListSetting", "GetListData", ("query", title)));
        Assert.Contains("赵某挪用公款案", rpc.Call("CaseRecommendationsListSetting", "GetCaseListData"));
        New(rpc, "CaseRecommendationsSetting", "SaveCaseRecommendations", ("title", title));
        Assert.Contains(title, rpc.Call("CaseRecommendationsListSetting", "GetListData", ("query", title)));
        string id = New(rpc, "CaseMemberSetting", "Save", ("title", title));
        Assert.True((bool)rpc.Json("CaseFileListSetting", "DeleteCase", ("id", id))["success"]!);
        // After DeleteCase the count for the title is "0".
        Assert.Equal("0", rpc.Call("CaseFileListSetting", "InitUICount", ("query", title)));
    }

    [Fact]
    public void UnitIsSavedWithItsAttachmentsAndFound()
    {
        using var rpc = new Rpc();
        var sum = rpc.Json("UnitSetting", "GetAttachData", ("unitid", "1"));
        // Seeded unit 1 has 2 cars and 1 other asset.
        Assert.Equal(2, (int)sum["tab_unit_assets_car"]!);
        Assert.Equal(1, (int)sum["tab_unit_assets"]!);
        Assert.Contains("公务车", rpc.Call("UnitSetting", "GetUnitCarList", ("unitid", "1")));
        string name = Unique("市水务局");
        New(rpc, "UnitSetting", "SaveUnit", ("name", name), ("area", "西区"), ("property", "事业单位"));
        Assert.Contains(name, rpc.Call("UnitSetting", "SummarizeSearch", ("name", "水务"), ("isjqcx", "0")));
        // With isjqcx 1 the name condition is an equality (see below), so the partial name "水务"
        // does not find it.
        Assert.DoesNotContain(name, rpc.Call("UnitSetting", "SummarizeSearch", ("name", "水务"), ("isjqcx", "1")));
        Assert.Contains("西区", rpc.Call("UnitSetting", "GetArea", ("query", "西"), ("start", "0"), ("limit", "10")));
        // The single quote is doubled inside the literal; the exact text, including the double
        // space, is asserted.
        Assert.Equal(" and  name ='a''b'", rpc.Call("UnitSetting", "GetUnitByQueryStr", ("name", "a'b"), ("isjqcx", "1")));
    }

    [Fact]
    public void PersonsProjectsAuditsAndAlertsAreListed()
    {
        using var rpc = new Rpc();
        string name = Unique("郑某");
        New(rpc, "PersonBriberySetting", "SaveXHBribery", ("title", name), ("name", name), ("bribery", "500"));
        // A non-numeric bribery amount is refused.
        Assert.False((bool)rpc.Json("PersonBriberySetting", "SaveXHBribery", ("title", name), ("bribery", "abc"))["success"]!);
        Assert.Contains(name, rpc.Call("PersonBriberySetting", "GetListData", ("query", name)));
        // The name is unique, so the count is exactly 1.
        Assert.Equal("1", rpc.Call("BasicSearch", "SearchCount", ("queryJson", "{\"name\":\"" + name + "\"}")));
        foreach (var (cls, table) in new[] { ("ProjectListSetting", "tab_s_hzprojects"), ("AuditListSetting", "tab_projectinfo"), ("AuditInfoListSetting", "tab_s_auditinfo"), ("ProbityAlarmSetting", "tab_person_awardpunish"), ("UnitsListSetting", "tab_unit") })
            Assert.Contains(table, rpc.Call(cls, "GetListData"));
    }

    [Fact]
    public async Task SupervisionCaseRecordsAreImportedSelectedAndExported()
    {
        using var rpc = new Rpc();
        string name = Unique("冯某");
        var book = new NPOI.HSSF.UserModel.HSSFWorkbook();
        var sheet = book.CreateSheet("s");
        string[][] cells = { new[] { "案件编号", "姓名", "案件性质" }, new[] { "A2024100", name, "渎职" } };
        // Row 0 holds the headers and row 1 the record. GetRow ?? CreateRow makes each row once.
        for (int r = 0; r < 2; r++) for (int c = 0; c < 3; c++) (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(cells[r][c]);
        using var ms = new MemoryStream();
        book.Write(ms);
        // HSSF writes the binary .xls format, hence that content type.
        var form = new MultipartFormDataContent { { new ByteArrayContent(ms.ToArray()) { Headers = { ContentType = new MediaTypeHeaderValue("application/vnd.ms-excel") } }, "file", "records.xls" } };
        var r1 = await rpc.Http.PostAsync("RequestServicePage.aspx?Class=SupervisionCaseRecordSetting&Method=Import", form);
        Assert.True((bool)JObject.Parse(await r1.Content.ReadAsStringAsync())["success"]!);
        Assert.Equal("1", rpc.Call("SupervisionCaseRecordSetting", "GetMutiSelectorListCount", ("caseproperty", "渎职"), ("personname", name)));
        // A comma-separated property list matches any of its values; 2 records are expected.
        Assert.Equal("2", rpc.Call("SupervisionCaseRecordSetting", "GetMutiSelectorListCount", ("caseproperty", "受贿,贪污")));
        string xls = await rpc.Http.GetStringAsync("LoadExportExcel.aspx?Class=SupervisionCaseRecordSetting&Method=GetMutiSelectorEXPList&dataIndexs=casecode,personname&ExcelTitle=T&caseproperty=" + Uri.EscapeDataString("渎职"));
        Assert.Contains(name, xls);
        // The export is expected as an HTML table with header cells.
        Assert.Contains("<th>姓名</th>", xls);
    }
}
