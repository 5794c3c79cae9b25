// The case-supervision business classes that are a plain form, workflow step or list over one
// table (lost with Supervision.Biz); the shapes are in BizBase.cs, the tables in App_Data/schema.sql.
using Supervision.Biz.Common;
using Supervision.Common.Web;

namespace Supervision.Biz.CaseDetect
{
    /// <summary>
    /// Maps each business class to the table it works on by passing table names to the base
    /// constructors of BizEntity, BizListOut and BizListRef. Entity classes pass one table name.
    /// List classes pass two names and sometimes a fixed SQL condition that keeps only rows at
    /// certain flow states or with related ids. Most classes add a RequestParams constructor that
    /// only chains to the parameterless one and ignores its argument, so both ways of creating a
    /// class give the same object. Many workflow steps share one table and differ only by class
    /// name.
    /// </summary>
    public class XF : BizEntity { public XF() : base("tbl_xf") { } public XF(RequestParams RP) : this() { } }
    /// <summary>
    /// Binds to tab_person_xf. XFMatchedList lists the same table, and the relation search reads it
    /// per person.
    /// </summary>
    public class XFMatched : BizEntity { public XFMatched() : base("tab_person_xf") { } public XFMatched(RequestParams RP) : this() { } }
    public class XFRepeated : BizEntity { public XFRepeated() : base("tbl_xf_repeated") { } public XFRepeated(RequestParams RP) : this() { } }
    /// <summary>
    /// Both table arguments are tbl_xf here. CaseHandling and CaseJudging show the case where the
    /// first name differs from the table.
    /// </summary>
    public class XFList : BizListOut { public XFList() : base("tbl_xf", "tbl_xf") { } public XFList(RequestParams RP) : this() { } }
    public class XFRepeatedList : BizListOut { public XFRepeatedList() : base("tbl_xf_repeated", "tbl_xf_repeated") { } public XFRepeatedList(RequestParams RP) : this() { } }
    /// <summary>
    /// Unlike the other two petition lists, this one derives from BizListRef.
    /// </summary>
    public class XFMatchedList : BizListRef { public XFMatchedList() : base("tab_person_xf", "tab_person_xf") { } public XFMatchedList(RequestParams RP) : this() { } }
}

namespace Supervision.Biz.CaseDetect.Verify
{
    /// <summary>
    /// Both classes bind to t_case, so they read and write the same rows and differ only as class
    /// names.
    /// </summary>
    public class CaseMember : BizEntity { public CaseMember() : base("t_case") { } public CaseMember(RequestParams RP) : this() { } }
    public class VerifyApply : BizEntity { public VerifyApply() : base("t_case") { } public VerifyApply(RequestParams RP) : this() { } }
}

namespace Supervision.Biz.CaseDetect.Formal
{
    /// <summary>
    /// All four formal-stage classes bind to t_case. CaseHandling lists exactly the t_case rows
    /// whose flowstate equals one of these four class names.
    /// </summary>
    public class FormalApply : BizEntity { public FormalApply() : base("t_case") { } public FormalApply(RequestParams RP) : this() { } }
    public class FormalApply2 : BizEntity { public FormalApply2() : base("t_case") { } public FormalApply2(RequestParams RP) : this() { } }
    public class Formal : BizEntity { public Formal() : base("t_case") { } public Formal(RequestParams RP) : this() { } }
    public class FormalDicision2 : BizEntity { public FormalDicision2() : base("t_case") { } public FormalDicision2(RequestParams RP) : this() { } }
}

namespace Supervision.Biz.CaseDetect.Judge
{
    /// <summary>
    /// Every judge step binds to t_judge. CaseJudging lists the cases that have at least one
    /// t_judge row pointing at them.
    /// </summary>
    public class Judge : BizEntity { public Judge() : base("t_judge") { } public Judge(RequestParams RP) : this() { } }
    public class JudgePreAudit : BizEntity { public JudgePreAudit() : base("t_judge") { } public JudgePreAudit(RequestParams RP) : this() { } }
    public class JudgeReportPreAudit : BizEntity { public JudgeReportPreAudit() : base("t_judge") { } public JudgeReportPreAudit(RequestParams RP) : this() { } }
    public class JudgeReportAudit : BizEntity { public JudgeReportAudit() : base("t_judge") { } public JudgeReportAudit(RequestParams RP) : this() { } }
    public class JudgeDepartMeeting : BizEntity { public JudgeDepartMeeting() : base("t_judge") { } public JudgeDepartMeeting(RequestParams RP) : this() { } }
    public class JudgeCommitteeMeeting : BizEntity { public JudgeCommitteeMeeting() : base("t_judge") { } public JudgeCommitteeMeeting(RequestParams RP) : this() { } }
    public class JudgePunishAudit : BizEntity { public JudgePunishAudit() : base("t_judge") { } public JudgePunishAudit(RequestParams RP) : this() { } }
    public class JudgeDetainAudit : BizEntity { public JudgeDetainAudit() : base("t_judge") { } public JudgeDetainAudit(RequestParams RP) : this() { } }
    public class JudgeDetainExecute : BizEntity { public JudgeDetainExecute() : base("t_judge") { } public JudgeDetainExecute(RequestParams RP) : this() { } }
}

namespace Supervision.Biz.CaseDetect.Transfer
{
    /// <summary>
    /// The three transfer steps share t_transfer.
    /// </summary>
    public class TransferApply : BizEntity { public TransferApply() : base("t_transfer") { } public TransferApply(RequestParams RP) : this() { } }
    public class TransferRegist : BizEntity { public TransferRegist() : base("t_transfer") { } public TransferRegist(RequestParams RP) : this() { } }
    public class TransferReceive : BizEntity { public TransferReceive() : base("t_transfer") { } public TransferReceive(RequestParams RP) : this() { } }
}

namespace Supervision.Biz.CaseDetect.LZ
{
    /// <summary>
    /// These classes get their table, t_lzfile, from LZEntity and declare no constructor. They have
    /// only the implicit parameterless one and no RequestParams constructor.
    /// </summary>
    public class LZTakeRecord : LZEntity { }
    public class LZExtendAudit : LZEntity { }
    public class LZExtendRecord : LZEntity { }
    public class LZRelieveRecord : LZEntity { }
    /// <summary>
    /// The third argument is a fixed condition, so only files waiting at the take-audit or
    /// extend-audit step are listed. LZFile starts new files at LZTakeAudit, so a new file is
    /// listed here at once.
    /// </summary>
    public class LZAuditList : BizListOut { public LZAuditList() : base("t_lzfile", "t_lzfile", "flowstate in ('LZTakeAudit','LZExtendAudit')") { } public LZAuditList(RequestParams RP) : this() { } }
}

namespace Supervision.Biz.CaseDetect.LG
{
    /// <summary>
    /// The LG steps mirror the LZ ones on t_lgfile, which they get from LGEntity.
    /// </summary>
    public class LGTakeRecord : LGEntity { }
    public class LGExtendAudit : LGEntity { }
    public class LGExtendRecord : LGEntity { }
    public class LGRelieveRecord : LGEntity { }
    /// <summary>
    /// This is the same audit-step condition as LZAuditList, with the LG state names.
    /// </summary>
    public class LGAuditList : BizListOut { public LGAuditList() : base("t_lgfile", "t_lgfile", "flowstate in ('LGTakeAudit','LGExtendAudit')") { } public LGAuditList(RequestParams RP) : this() { } }
}

namespace Supervision.Biz.CaseDetect.CaseDiary
{
    /// <summary>
    /// CaseDiaryList in the CaseDiary namespace lists the same t_casediary table.
    /// </summary>
    public class CaseDiary : BizEntity { public CaseDiary() : base("t_casediary") { } public CaseDiary(RequestParams RP) : this() { } }
}

namespace Supervision.Biz.CaseClue
{
    /// <summary>
    /// There is no fixed condition, so clues at every flow state are listed. ClueFileList keeps
    /// only flowstate='end'.
    /// </summary>
    public class ClueRegList : BizListOut { public ClueRegList() : base("t_caseclue", "t_caseclue") { } public ClueRegList(RequestParams RP) : this() { } }
}

namespace Supervision.Biz.CaseManagement
{
    /// <summary>
    /// The clue detail and its list share tab_suprvisionclue, while the case record detail uses
    /// tab_supervisionrecord.
    /// </summary>
    public class SupervisionClueRecordDetail : BizEntity { public SupervisionClueRecordDetail() : base("tab_suprvisionclue") { } public SupervisionClueRecordDetail(RequestParams RP) : this() { } }
    public class SupervisionCaseRecordDetail : BizEntity { public SupervisionCaseRecordDetail() : base("tab_supervisionrecord") { } public SupervisionCaseRecordDetail(RequestParams RP) : this() { } }
    public class SupervisionClueRecord : BizListOut { public SupervisionClueRecord() : base("tab_suprvisionclue", "tab_suprvisionclue") { } public SupervisionClueRecord(RequestParams RP) : this() { } }
    /// <summary>
    /// The first argument "case" differs from the table t_case. The condition keeps only cases at
    /// one of the four formal steps.
    /// </summary>
    public class CaseHandling : BizListOut { public CaseHandling() : base("case", "t_case", "flowstate in ('FormalApply','Formal','FormalApply2','FormalDicision2')") { } public CaseHandling(RequestParams RP) : this() { } }
    /// <summary>
    /// An IN subquery keeps cases whose id appears as caseid in t_judge. A case with several judge
    /// rows is still listed once, because no join multiplies its rows.
    /// </summary>
    public class CaseJudging : BizListOut { public CaseJudging() : base("case", "t_case", "id in (select caseid from t_judge)") { } public CaseJudging(RequestParams RP) : this() { } }
}

namespace Supervision.Biz.CaseManagement.Supervise
{
    /// <summary>
    /// The full supervision file list derives from BizListRef, while the simple one derives from
    /// BizListOut on its own table.
    /// </summary>
    public class SuperviseFileList : BizListRef { public SuperviseFileList() : base("t_supervisefile", "t_supervisefile") { } public SuperviseFileList(RequestParams RP) : this() { } }
    public class SuperviseFileSimpleList : BizListOut { public SuperviseFileSimpleList() : base("t_supervisefilesimple", "t_supervisefilesimple") { } public SuperviseFileSimpleList(RequestParams RP) : this() { } }
}

namespace Supervision.Biz.CaseManagement.Transfer
{
    public class TransferFileList : BizListRef { public TransferFileList() : base("t_transferfile", "t_transferfile") { } public TransferFileList(RequestParams RP) : this() { } }
}

namespace Supervision.Biz.BasicInfo
{
    /// <summary>
    /// Person edits tab_person, and PersonBribery lists the same table.
    /// </summary>
    public class Person : BizEntity { public Person() : base("tab_person") { } public Person(RequestParams RP) : this() { } }
    public class UnitsList : BizListOut { public UnitsList() : base("tab_unit", "tab_unit") { } public UnitsList(RequestParams RP) : this() { } }
    public class PersonBribery : BizListOut { public PersonBribery() : base("tab_person", "tab_person") { } public PersonBribery(RequestParams RP) : this() { } }
    public class ProjectList : BizListOut { public ProjectList() : base("tab_s_hzprojects", "tab_s_hzprojects") { } public ProjectList(RequestParams RP) : this() { } }
    public class AuditList : BizListRef { public AuditList() : base("tab_projectinfo", "tab_projectinfo") { } public AuditList(RequestParams RP) : this() { } }
    public class AuditInfoList : BizListOut { public AuditInfoList() : base("tab_s_auditinfo", "tab_s_auditinfo") { } public AuditInfoList(RequestParams RP) : this() { } }
    /// <summary>
    /// Lists tab_person_awardpunish, the table ClueReg reads per person for award and punishment
    /// records.
    /// </summary>
    public class ProbityAlarm : BizListRef { public ProbityAlarm() : base("tab_person_awardpunish", "tab_person_awardpunish") { } public ProbityAlarm(RequestParams RP) : this() { } }
}
