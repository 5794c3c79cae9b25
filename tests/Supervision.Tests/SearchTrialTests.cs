/*
 * Checks the search services, question templates, trial records and video platform calls through
 * one admin Rpc session per test. Most replies are JSON read by key, but several services answer
 * fixed text such as "{success: true}", which is compared exactly, spacing included. Records and
 * templates made here carry fresh names or returned ids and are deleted where the service allows.
 * Lookups such as person 1 or organ code 3300 rely on data already on the site.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace Supervision.Tests;

public class SearchTrialTests
{
    [Fact]
    public void FullTextSearchFindsRecordsOfEveryKindAndCountsTheWord()
    {
        using var rpc = new Rpc();
        var all = rpc.Json("FullTextSearch", "Search", ("keyw", "王某"), ("start", "0"), ("limit", "10"));
        // Each result of the unfiltered search carries its kind in "lx", and both case and person
        // records must be among them.
        Assert.Contains("case", all["result"]!.Select(r => (string)r["lx"]!));
        Assert.Contains("person", all["result"]!.Select(r => (string)r["lx"]!));
        var persons = rpc.Json("FullTextSearchTest", "Search", ("keyw", "王某"), ("start", "0"), ("limit", "10"), ("filterType", "person"));
        Assert.Equal(1, (int)persons["max"]!);
        string word = "王某" + Guid.NewGuid().ToString("N")[..4];
        // Called only for its effect: with blCount "true" the fresh word is recorded, after which
        // related and possible-record searches for its prefix return it. The random suffix proves
        // that the hit comes from this run.
        rpc.Call("FullTextSearch", "SearchUtmost", ("keyw", word), ("start", "0"), ("limit", "2"), ("blCount", "true"), ("cbofilter", ""));
        Assert.Contains(word, rpc.Call("FullTextSearch", "SearchRelatedRec", ("keyw", "王某")));
        Assert.Contains(word, rpc.Call("FullTextSearchTest", "SearchMaybeRec", ("keyw", "王")));
    }

    [Fact]
    public void RelationSearchShowsAPersonsAssetsAndCasePartners()
    {
        using var rpc = new Rpc();
        Assert.Equal(1, (int)rpc.Json("RelationSearch", "GetAttachData", ("personid", "1"))["tab_person_assets_bank"]!);
        // Person 1 must have exactly two asset rows, and the first related-person node must carry
        // the expected name.
        Assert.Equal(2, ((JArray)rpc.Json("RelationSearch", "Getassets", ("personid", "1"))["data"]!).Count);
        Assert.Equal("赵某", (string)rpc.Json("RelationSearch", "GetXGSJRYNode", ("personid", "1"))["data"]![0]!["text"]!);
        Assert.Contains("市交通局", rpc.Call("RelationSearch", "Gettab_unit", ("personid", "1")));
        Assert.Contains("工商银行存款", rpc.Call("RelationSearch", "Gettab_person_assets_bank", ("personid", "1")));
    }

    [Fact]
    public void BasicSearchPagesPersons()
    {
        using var rpc = new Rpc();
        var r = rpc.Json("BasicSearch", "Search", ("queryJson", "{\"duty\":\"长\"}"), ("start", "0"), ("limit", "1"));
        // A limit of 1 returns one row while totalCount reports all matches (at least 2), so the
        // reply is one page of a larger result.
        Assert.True((int)r["totalCount"]! >= 2);
        Assert.Single((JArray)r["tab_person"]!);
    }

    [Fact]
    public void QuestionTemplatesAreWrittenReadAndGuarded()
    {
        using var rpc = new Rpc();
        string name = "模板" + Guid.NewGuid().ToString("N")[..6];
        Assert.Equal("{success: true}", rpc.Call("TrialRecord", "SaveNewModelFile", ("trTypeName", "谈话"), ("trModelName", name), ("sContent", "问：何时入职？\n答：")));
        Assert.Contains(name, rpc.Call("TrialRecord", "GetAllModelNames", ("typename", "谈话")));
        // Only question lines are kept: the line after "问：" becomes one clickable div holding the
        // text after the colon, and the answer line is dropped.
        Assert.Equal("<div onclick='fnClickAns()'>何时入职？</div>", rpc.Call("TrialRecord", "GetModelFileContent", ("trTypeName", "谈话"), ("trModelName", name)));
        // Saving under the same name replaces the content. Both question lines become divs, and
        // the answer line "答" without a colon is dropped as well.
        rpc.Call("TrialRecord", "SaveNewModelFile", ("trTypeName", "谈话"), ("trModelName", name), ("sContent", "问：何时入职？\n答\n问：在何部门？"));
        Assert.Equal("<div onclick='fnClickAns()'>何时入职？</div><div onclick='fnClickAns()'>在何部门？</div>", rpc.Call("TrialRecord", "GetModelFileContent", ("trTypeName", "谈话"), ("trModelName", name)));
        // A type name that climbs out of the template folder is refused rather than read.
        Assert.Equal("{success:false}", rpc.Call("TrialRecord", "GetModelFileContentForChange", ("trTypeName", "../.."), ("trModelName", "web")));
        Assert.Equal("{success: true}", rpc.Call("TrialRecord", "DeleteModelFile", ("trTypeName", "谈话"), ("trModelName", name)));
    }

    [Fact]
    public void TrialRecordKeepsItsTranscriptAndState()
    {
        using var rpc = new Rpc();
        // Every call names organ code 3300. The ids returned here tie the transcript line, state
        // change, import and delete to this one record.
        string id = (string)rpc.Json("TrialRecord", "Add_T_TRIALRECORD", ("organcode", "3300"), ("trialrecordname", "谈话一"), ("trialrecordstate", "1"), ("casecode", "A2024001"), ("roomaddress", "第一谈话室"), ("zsuserid", "admin"))["trialrecordid"]!;
        string bl = (string)rpc.Json("TrialRecord", "Add_T_TRIALRECORD_BL", ("organcode", "3300"), ("trialrecordid", id), ("bltype", "问"), ("blcontent", "请说明收受礼金经过"), ("isimp", "1"))["blid"]!;
        Assert.Contains("收受礼金", rpc.Call("TrialRecord", "SearchTrialRecordBl", ("organcode", "3300"), ("casecode", "A2024001"), ("keyword", "礼金")));
        Assert.Contains("谈话室特写", rpc.Call("TrialRecord", "GetCameraBy_Bl", ("organcode", "3300"), ("blid", bl)));
        Assert.Contains(id, rpc.Call("TrialRecord", "GetTrialRecordList", ("organcode", "3300"), ("userid", "admin")));
        // Setting the state to "Ended" moves the record to the ended list, after which
        // QuxiaoStatus answers {success:false}.
        Assert.Equal("{success: true}", rpc.Call("TrialRecord", "Change_TRIALRECORD_State", ("organcode", "3300"), ("trialrecordid", id), ("trialrecordstate", "Ended")));
        Assert.Contains(id, rpc.Call("TrialRecord", "GetEndTrialRecordList", ("organcode", "3300"), ("userid", "admin")));
        Assert.Equal("{success:false}", rpc.Call("TrialRecord", "QuxiaoStatus", ("trialrecordid", id)));
        Assert.Equal("{success:true}", rpc.Call("TrialRecord", "Add_BLImport", ("organcode", "3300"), ("trialrecordid", id), ("textcontent", "导入笔录"), ("rtfcontent", "{\\rtf1}")));
        Assert.Equal("导入笔录", (string)rpc.Json("TrialRecord", "GetImportContent", ("organcode", "3300"), ("trialrecordid", id))["textcontent"]!);
        Assert.Equal("{success: true}", rpc.Call("TrialRecord", "Del_T_TRIALRECORD", ("organcode", "3300"), ("trialrecordid", id)));
        // After the delete, the record is absent even from the list of all records.
        Assert.DoesNotContain(id, rpc.Call("TrialRecord", "GetTrialRecordListAll", ("organcode", "3300"), ("userid", "admin")));
    }

    [Fact]
    public void VideoPlatformGivesRoomsCamerasAndPlayerParameters()
    {
        using var rpc = new Rpc();
        Assert.Contains("第二谈话室", rpc.Call("HkInterFace", "HK_003_GetRooms", ("organcode", "3300")));
        Assert.Contains("谈话室特写", rpc.Call("HkInterFace", "HK_004_GetCameraByRoom", ("organcode", "3300"), ("roomName", "第一谈话室")));
        Assert.Contains("channel=\"2\"", rpc.Call("HkInterFace", "HK_005_View_GetXmlPara", ("organcode", "3300"), ("cameraid", "102")));
        // The window id passed in comes back as the windowId attribute that opens the playback
        // XML.
        Assert.StartsWith("<PlayBack windowId=\"3\"", rpc.Call("HkInterFace", "HK_006_Back_GetXmlPara", ("organcode", "3300"), ("cameraid", "201"), ("windowid", "3")));
        Assert.Equal("{success: true}", rpc.Call("HkInterFace", "HK_002_HeartBeat", ("organcode", "3300")));
    }
}
