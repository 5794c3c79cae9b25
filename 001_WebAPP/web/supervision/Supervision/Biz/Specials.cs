// The case-supervision business classes with members beyond the plain shapes of BizBase.cs
// (lost with Supervision.Biz): clues, cases, measures, transfers, supervision files, units.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using Supervision.Biz.Common;
using Supervision.Common;
using Supervision.Common.Web;
using Supervision.DataAccess;

namespace Supervision.Biz.Task { }
namespace Supervision.Biz.Message { }
namespace Supervision.Biz.Biz.WorkFlow { }
namespace Supervision.Biz.Cookie { }
namespace Supervision.Biz.FileManagement.UploadFile { }
namespace Supervision.Biz.Common.FlowChart { }
namespace Supervision.Biz.CaseDetect.Common { }
namespace Supervision.Common.Util { }
namespace Supervision.Common.Db { }

namespace Supervision.Biz.Common
{
    /// <summary>
    /// Gives some business classes behaviour beyond table binding: extra lookups, deletes,
    /// flow-state resets and list filters, all as SQL through DBFactory.Local. Db is the shared
    /// helper. Load fills a DataSet, or a typed subclass passed in, under a table name, and Exec
    /// returns affected rows. Leaders and Units read the user's unit from the UnitID cookie set at
    /// sign-in. Entity methods report through BizEntity.Json or a lowercase true/false text. List
    /// classes either pass a fixed condition or override Filter. Several classes call another
    /// class's method instead of repeating its query. A delete or update counts as successful only
    /// when it affects rows, so a missing id or wrong state gives false.
    /// </summary>
    internal static class Db
    {
        /// <summary>
        /// Fills the DataSet it is given and returns that same instance. This is how callers pass a
        /// DataSetCase or DataSetClueReg and cast the result back.
        /// </summary>
        public static DataSet Load(DataSet ds, string table, string sql, params object[] args)
        {
            using (DBFactory db = DBFactory.Local) db.LoadDataSet(sql, ds, table, args);
            return ds;
        }
        public static DataSet Load(string table, string sql, params object[] args) { return Load(new DataSet(), table, sql, args); }
        public static int Exec(string sql, params object[] args) { using (DBFactory db = DBFactory.Local) return db.ExecuteNonQuery(sql, args); }
        /// <summary>The leaders of the user's unit.</summary>
        public static DataSet Leaders(RequestParams RP)
        {
            // Leaders are the users flagged isleader=1 in the unit named by the UnitID cookie,
            // with username aliased to name.
            return Load("t_user", "select usercode, username name from t_user where isleader=1 and unitid=:u order by usercode", "u", RP.Cookie(EnumCookiesName.UnitID));
        }
        /// <summary>
        /// Returns every unit except the given one, as JSON. Callers pass the user's own unit so it
        /// is left out of the receiving units. A null is passed as "".
        /// </summary>
        public static string Units(string exceptUnit)
        {
            var j = new WebApp.JsonDataSet();
            j.JsonDataSetCopyDataSet(Load("t_unit", "select unitid, name from t_unit where unitid<>:u order by unitid", "u", exceptUnit ?? ""));
            return j.ToString();
        }
    }
}

namespace Supervision.Biz.CaseDetect
{
    /// <summary>Petitions per day in the date range datefrom..dateto.</summary>
    public class XFReportByDate : BizListOut
    {
        /// <summary>
        /// The second argument is a derived table counting tbl_xf rows per xfdate, so each row is
        /// one day with its petition count, sorted by date.
        /// </summary>
        public XFReportByDate() : base("tab_person_xf", "(select xfdate, count(*) xfcount from tbl_xf group by xfdate)") { OrderBy = "xfdate"; }
        public XFReportByDate(RequestParams RP) : this() { }
        /// <summary>
        /// A missing datefrom is replaced with a far-past date and a missing dateto with a
        /// far-future one, so with neither given every day qualifies. BETWEEN includes both ends.
        /// The values go into args as name/value pairs for :df and :dt.
        /// </summary>
        protected override string Filter(NameValueCollection form, List<object> args)
        {
            args.AddRange(new object[] { "df", string.IsNullOrEmpty(form["datefrom"]) ? "1900-01-01" : form["datefrom"], "dt", string.IsNullOrEmpty(form["dateto"]) ? "2999-12-31" : form["dateto"] });
            return " and xfdate between :df and :dt";
        }
    }
}

namespace Supervision.Biz.CaseDetect.LZ
{
    /// <summary>
    /// The constructor is protected, so only the LZ step subclasses create entities bound to
    /// t_lzfile.
    /// </summary>
    public abstract class LZEntity : BizEntity { protected LZEntity() : base("t_lzfile") { } }
    public class LZTakeAudit : LZEntity
    {
        /// <summary>
        /// Returns the whole tab_person row for the given id as JSON, with null taken as "".
        /// LGTakeAudit reuses this method.
        /// </summary>
        public string GetPersonInfo(string personid)
        {
            var j = new WebApp.JsonDataSet();
            j.JsonDataSetCopyDataSet(Db.Load("tab_person", "select * from tab_person where id=:id", "id", personid ?? ""));
            return j.ToString();
        }
    }
    /// <summary>The tabbed measure file: a new one starts at the take-audit step.</summary>
    public class LZFile : BizEntity
    {
        public LZFile() : base("t_lzfile") { }
        protected override string NewState { get { return "LZTakeAudit"; } }
        /// <summary>
        /// Deletes by id whatever the flow state. The result tells whether a row was removed.
        /// </summary>
        public string Delete(RequestParams RP) { return Json(Db.Exec("delete from t_lzfile where id=:id", "id", RP["id"]) > 0, ""); }
        public string CancelExtend(RequestParams RP)
        {
            // Only a file at the extend-audit or extend-record step goes back to LZTakeRecord. In
            // any other state the update matches nothing and the result is false.
            return Json(Db.Exec("update t_lzfile set flowstate='LZTakeRecord' where id=:id and flowstate in ('LZExtendAudit','LZExtendRecord')", "id", RP["id"]) > 0, "");
        }
    }
    public class LZFileList : BizListOut
    {
        /// <summary>
        /// personname is set as the search column of this list.
        /// </summary>
        public LZFileList() : base("t_lzfile", "t_lzfile") { SearchColumn = "personname"; }
        /// <summary>
        /// Exposes the base Load publicly, and total is set by it.
        /// </summary>
        public DataSet GetListData(NameValueCollection form, out int total) { return Load(form, out total); }
    }
}

namespace Supervision.Biz.CaseDetect.LG
{
    /// <summary>
    /// The LG classes mirror the LZ ones on t_lgfile with LG-prefixed states.
    /// </summary>
    public abstract class LGEntity : BizEntity { protected LGEntity() : base("t_lgfile") { } }
    public class LGTakeAudit : LGEntity
    {
        /// <summary>
        /// Delegates to the LZ version, so both read the same tab_person row.
        /// </summary>
        public string GetPersonInfo(string personid) { return new Supervision.Biz.CaseDetect.LZ.LZTakeAudit().GetPersonInfo(personid); }
    }
    public class LGFile : BizEntity
    {
        public LGFile() : base("t_lgfile") { }
        protected override string NewState { get { return "LGTakeAudit"; } }
        public string Delete(RequestParams RP) { return Json(Db.Exec("delete from t_lgfile where id=:id", "id", RP["id"]) > 0, ""); }
        public string CancelExtend(RequestParams RP)
        {
            // This is the same reset as LZFile.CancelExtend, back to LGTakeRecord only from the
            // two extend steps.
            return Json(Db.Exec("update t_lgfile set flowstate='LGTakeRecord' where id=:id and flowstate in ('LGExtendAudit','LGExtendRecord')", "id", RP["id"]) > 0, "");
        }
    }
    public class LGFileList : BizListOut
    {
        public LGFileList() : base("t_lgfile", "t_lgfile") { SearchColumn = "personname"; }
        public DataSet GetListData(NameValueCollection form, out int total) { return Load(form, out total); }
    }
}

namespace Supervision.Biz.CaseDetect.Judge
{
    public class JudgePunishExecute : BizEntity
    {
        public JudgePunishExecute() : base("t_judge") { }
        /// <summary>The crime types under a parent code at one level of the code tree.</summary>
        public JArray GetCrimeType(string parentcode, int nlevel)
        {
            // Returns the rows whose parentcode and nlevel both match, ordered by code. A null
            // parentcode is queried as "".
            DataTable dt = Db.Load("t_crimetype", "select code, name from t_crimetype where parentcode=:p and nlevel=:l order by code", "p", parentcode ?? "", "l", nlevel).Tables[0];
            return Supervision.Common.Web.JSON.JSONHelper.Rows(dt, true);
        }
    }
}

namespace Supervision.Biz.CaseDetect.CaseAnalyse
{
    public class CaseAnalyse : BizEntity
    {
        public CaseAnalyse() : base("t_caseanalyse") { }
        /// <summary>
        /// Returns the t_attachment rows of the record whose id is in the request.
        /// </summary>
        public DataSet GetAttachmentList(RequestParams RP) { return BizEntity.Attachments(RP["id"], "t_attachment"); }
    }
    public class CaseAnalyseList : BizListOut
    {
        public CaseAnalyseList() : base("t_caseanalyse", "t_caseanalyse") { }
        public CaseAnalyseList(RequestParams RP) : this() { }
        /// <summary>
        /// Loading into a new DataSetCase makes the cast back valid. The newest ids come first.
        /// </summary>
        public DataSetCase GetCaseListData(string unitid) { return (DataSetCase)Db.Load(new DataSetCase(), "t_case", "select * from t_case where unitid=:u order by id desc", "u", unitid); }
    }
}

namespace Supervision.Biz.CaseDiary
{
    public class CaseDiaryList : BizListOut
    {
        /// <summary>
        /// Only a RequestParams constructor is declared, so the list cannot be created without an
        /// argument.
        /// </summary>
        public CaseDiaryList(RequestParams RP) : base("t_casediary", "t_casediary") { }
        /// <summary>The cases of the user's unit to pick from.</summary>
        public DataSet GetCaseListData(RequestParams RP, out int total)
        {
            // The unit comes from the UnitID cookie. total is just the row count, because nothing
            // is paged.
            DataSet ds = Db.Load("t_case", "select * from t_case where unitid=:u order by id desc", "u", RP.Cookie(EnumCookiesName.UnitID));
            total = ds.Tables[0].Rows.Count;
            return ds;
        }
        /// <summary>
        /// Filters t_case by deptid rather than by unit.
        /// </summary>
        public DataSetCase GetCase(string deptid) { return (DataSetCase)Db.Load(new DataSetCase(), "t_case", "select * from t_case where deptid=:d order by id desc", "d", deptid); }
    }
}

namespace Supervision.Biz.CaseRecommendations
{
    public class CaseRecommendations : BizEntity
    {
        public CaseRecommendations(RequestParams RP) : base("t_caserecommendations") { }
        public DataSet GetRecommendationsAttachmentList(RequestParams RP) { return BizEntity.Attachments(RP["id"], "t_attachment"); }
    }
    public class CaseRecommendationsList : BizListOut
    {
        public CaseRecommendationsList(RequestParams RP) : base("t_caserecommendations", "t_caserecommendations") { }
        /// <summary>
        /// Reuses CaseAnalyseList.GetCaseListData, so both lists offer the same cases of a unit.
        /// </summary>
        public DataSetCase GetCaseListData(string unitid) { return new Supervision.Biz.CaseDetect.CaseAnalyse.CaseAnalyseList().GetCaseListData(unitid); }
    }
}

namespace Supervision.Biz.CaseDetect.FileManagement
{
    public class CaseFileList : BizListRef
    {
        public CaseFileList() : base("t_case", "t_case") { }
        /// <summary>
        /// Deletes the t_case row with the request's id, and success depends on whether a row was
        /// removed.
        /// </summary>
        public string DeleteCase(RequestParams RP) { return BizEntity.Json(Db.Exec("delete from t_case where id=:id", "id", RP["id"]) > 0, ""); }
    }
}

namespace Supervision.Biz.CaseClue
{
    public class ClueReg : BizEntity
    {
        public ClueReg() : base("t_caseclue") { }
        public ClueReg(RequestParams RP) : this() { }
        /// <summary>Deletes a clue that has not left registration: "true" or "false".</summary>
        public string ClueRegDeleted(RequestParams RP)
        {
            // Once a clue has moved past ClueReg, the flowstate condition matches nothing, so no
            // row is deleted and "false" is returned.
            return (Db.Exec("delete from t_caseclue where id=:id and flowstate='ClueReg'", "id", RP["id"]) > 0).ToString().ToLower();
        }
        public DataSet GetAccessUser(RequestParams RP)
        {
            return Db.Load("t_user", "select usercode, username from t_user where unitid=:u order by usercode", "u", RP.Cookie(EnumCookiesName.UnitID));
        }
        /// <summary>
        /// Unlike Db.Leaders, this returns leaders of every unit, not just the user's.
        /// </summary>
        public DataSet GetLeader() { return Db.Load("t_user", "select usercode, username name from t_user where isleader=1 order by usercode"); }
        public DataSetClueReg GetAttachData(RequestParams RP)
        {
            // Loads the attachments whose bizid equals the request's id.
            var ds = (DataSetClueReg)Db.Load(new DataSetClueReg(), "t_attachment", "select * from t_attachment where bizid=:id order by id", "id", RP["id"]);
            // The set is also cached under "<id>_ClueRegAttachData" with an absolute expiry one
            // minute from now. A repeat call within that minute replaces the entry.
            System.Web.HttpRuntime.Cache.Insert(RP["id"] + "_ClueRegAttachData", ds, null, DateTime.Now.AddMinutes(1), System.Web.Caching.Cache.NoSlidingExpiration);
            return ds;
        }
        public DataSet GetClueRegAttachmentList(RequestParams RP, string id) { return BizEntity.Attachments(id, "t_attachment"); }
        /// <summary>
        /// Counts by loading the full attachment list.
        /// </summary>
        public int GetClueRegAttachmentCount(string id) { return BizEntity.Attachments(id, "t_attachment").Tables[0].Rows.Count; }
        public DataSet GetPersonAwardpunishList(RequestParams RP)
        {
            return Db.Load("tab_person_awardpunish", "select * from tab_person_awardpunish where personid=:p order by id", "p", RP["personid"] ?? "");
        }
        public DataSet GetPersonAwardpunishDetail(RequestParams RP)
        {
            return Db.Load("tab_person_awardpunish", "select * from tab_person_awardpunish where id=:id", "id", RP["id"] ?? "");
        }
    }

    public class ClueRegDone : BizEntity
    {
        public ClueRegDone() : base("t_caseclue") { }
        public string GetVerifyDepart(RequestParams RP)
        {
            // Returns the departments of the user's own unit as a childless tree.
            return JsonTree.JsonTreeWithoutChild(SystemInfo.GetDeparts(RP.Cookie(EnumCookiesName.UnitID)).Tables[0], "departid", "name", "", "", "");
        }
        public string GetVerifyUser(RequestParams RP)
        {
            // Uses the request's departid and falls back to the DeptID cookie only when that value
            // is null.
            DataTable dt = Db.Load("t_user", "select usercode, username from t_user where departid=:d order by usercode", "d", RP["departid"] ?? RP.Cookie(EnumCookiesName.DeptID)).Tables[0];
            return JsonTree.JsonTreeWithoutChild(dt, "usercode", "username", "", "", "");
        }
    }

    /// <summary>Clues whose disposal is done.</summary>
    public class ClueFileList : BizListOut
    {
        public ClueFileList(RequestParams RP) : base("t_caseclue", "t_caseclue", "flowstate='end'") { }
        public DataSet GetLeader(RequestParams RP) { return Db.Leaders(RP); }
        /// <summary>The unit tree: the user's unit and the units under it.</summary>
        public string GetNodeTree(RequestParams RP)
        {
            // Returns the requested unit itself plus its direct children in one list. leaf is 1
            // for units with no children of their own. Without a node value, the user's unit from
            // the cookie is used.
            DataTable dt = Db.Load("t_unit", "select unitid, name, case when exists (select 1 from t_unit c where c.parentid=t.unitid) then 0 else 1 end leaf from t_unit t where t.parentid=:u or t.unitid=:u order by unitid",
                "u", RP["node"] ?? RP.Cookie(EnumCookiesName.UnitID)).Tables[0];
            return JsonTree.JsonTreeWithoutChild(dt, "unitid", "name", "", "leaf", "");
        }
    }
}

namespace Supervision.Biz.CaseClue.ClueFile
{
    public class ClueFile
    {
        /// <summary>Reports a clue to the unit above the user's.</summary>
        public string ReportClue(RequestParams RP)
        {
            // Moves the clue to the parent of the user's unit and sets reported=1. The clue must
            // belong to the user's unit and that unit must have a parent. A top-level unit or
            // another unit's clue affects no rows and gets the failure message.
            int n = Db.Exec("update t_caseclue set unitid=(select parentid from t_unit where unitid=:u), reported=1 where id=:id and unitid=:u and (select parentid from t_unit where unitid=:u) is not null",
                "u", RP.Cookie(EnumCookiesName.UnitID), "id", RP["id"]);
            return BizEntity.Json(n > 0, n > 0 ? "" : "无法上报");
        }
    }
}

namespace Supervision.Biz.CaseManagement.Transfer
{
    public class TransferFile : BizEntity
    {
        public TransferFile(RequestParams RP) : base("t_transferfile") { }
        public DataSet GetLeader(RequestParams RP) { return Db.Leaders(RP); }
        /// <summary>
        /// The receiving units are every unit except the user's own.
        /// </summary>
        public string GetReceiveUnit(RequestParams RP) { return Db.Units(RP.Cookie(EnumCookiesName.UnitID)); }
        public DataSet GetTransferFileAttachmentList(RequestParams RP, string id) { return Attachments(id, "t_attachment"); }
    }
    public class TransferFileSPJG : BizEntity
    {
        public TransferFileSPJG(RequestParams RP) : base("t_transferfile") { }
        public DataSet TransferFileAttachmentList(RequestParams RP, string id) { return Attachments(id, "t_attachment"); }
    }
}

namespace Supervision.Biz.CaseManagement.Supervise
{
    public class SuperviseFile : BizEntity
    {
        /// <summary>
        /// The RequestParams argument is ignored, and the entity is bound to t_supervisefile.
        /// </summary>
        public SuperviseFile(RequestParams RP) : base("t_supervisefile") { }
        public DataSet GetLeader(RequestParams RP) { return Db.Leaders(RP); }
        public string GetReceiveUnit(RequestParams RP) { return Db.Units(RP.Cookie(EnumCookiesName.UnitID)); }
        public DataSet GetSuperviseFileAttachmentList(RequestParams RP, string id) { return Attachments(id, "t_attachment"); }
    }
    public class SuperviseFileSPJG : BizEntity
    {
        public SuperviseFileSPJG(RequestParams RP) : base("t_supervisefile") { }
        public DataSet GetSuperviseFileAttachmentList(RequestParams RP, string id) { return Attachments(id, "t_attachment"); }
    }
    public class SuperviseFileSimple : BizEntity
    {
        public SuperviseFileSimple(RequestParams RP) : base("t_supervisefilesimple") { }
        /// <summary>
        /// Unlike ClueRegDeleted, this delete has no flow-state condition and removes the row in
        /// any state, returning "true" or "false".
        /// </summary>
        public string FileDeleted(RequestParams RP) { return (Db.Exec("delete from t_supervisefilesimple where id=:id", "id", RP["id"]) > 0).ToString().ToLower(); }
    }
}
