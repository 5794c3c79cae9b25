// The shared shapes of the case-supervision business classes (lost with Supervision.Biz): a form
// bound to one table (InitUI/Save), its workflow steps (GoNext/GoBack, to-do tasks, delegates) and
// the paged lists.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using Supervision.Common;
using Supervision.Common.Web;
using Supervision.DataAccess;

namespace Supervision.Biz.Common
{
    /// <summary>
    /// The outcome of Save; ToString writes it as compact JSON.
    /// </summary>
    public class SaveResult
    {
        public bool Success;
        public string ID = "";
        public string Message = "";
        public SaveResult(bool success, string id, string message) { Success = success; ID = id; Message = message; }
        public override string ToString()
        {
            // For example, success with id 12 gives {"success":true,"id":"12","msg":""}.
            return new JObject { ["success"] = Success, ["id"] = ID, ["msg"] = Message }.ToString(Newtonsoft.Json.Formatting.None);
        }
    }

    /// <summary>A form over one table: the record named by the "id" field; workflow steps move its flowstate along a chain.</summary>
    public abstract class BizEntity
    {
        /// <summary>
        /// Workflow steps in order, one array per flow; each step is a class name. A class whose
        /// name is in no chain has no workflow, and GoNext from the last step of a chain moves to
        /// "end".
        /// </summary>
        private static readonly string[][] Chains =
        {
            new[] { "ClueReg", "ClueRegDone" },
            new[] { "CaseMember", "VerifyApply", "FormalApply", "Formal" },
            new[] { "FormalApply2", "FormalDicision2" },
            new[] { "Judge", "JudgePreAudit", "JudgeReportPreAudit", "JudgeReportAudit", "JudgeDepartMeeting", "JudgeCommitteeMeeting", "JudgePunishAudit", "JudgePunishExecute" },
            new[] { "JudgeDetainAudit", "JudgeDetainExecute" },
            new[] { "LZTakeAudit", "LZTakeRecord", "LZExtendAudit", "LZExtendRecord", "LZRelieveRecord" },
            new[] { "LGTakeAudit", "LGTakeRecord", "LGExtendAudit", "LGExtendRecord", "LGRelieveRecord" },
            new[] { "TransferApply", "TransferRegist", "TransferReceive" },
            new[] { "TransferFile", "TransferFileSPJG" },
            new[] { "SuperviseFile", "SuperviseFileSPJG" },
        };
        /// <summary>
        /// Lower-cased column names per table, filled on first use and kept for the life of the
        /// process, so schema changes are not seen until it restarts; the lock guards it across
        /// requests.
        /// </summary>
        private static readonly Dictionary<string, List<string>> ColumnCache = new Dictionary<string, List<string>>();

        protected readonly string Table;
        protected BizEntity(string table) { Table = table; }

        /// <summary>
        /// The step is the runtime class name, so a subclass's name decides its chain and position
        /// and must match an entry of Chains exactly.
        /// </summary>
        protected string Step { get { return GetType().Name; } }
        /// <summary>
        /// The first chain that contains the step, or null when none does.
        /// </summary>
        private string[] Chain { get { return Chains.FirstOrDefault(c => c.Contains(Step)); } }
        /// <summary>The flowstate a new record starts in.</summary>
        protected virtual string NewState { get { return Chain != null ? Step : ""; } }

        public static string Json(bool success, string msg)
        {
            // A null msg becomes empty text.
            return new JObject { ["success"] = success, ["msg"] = msg ?? "" }.ToString(Newtonsoft.Json.Formatting.None);
        }

        public static List<string> Columns(DBFactory db, string table)
        {
            lock (ColumnCache)
            {
                // A query with "where 1=0" returns no rows but carries the table's column schema.
                if (!ColumnCache.TryGetValue(table, out var cols))
                    ColumnCache[table] = cols = db.Query("select * from " + table + " where 1=0").Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToLower()).ToList();
                return cols;
            }
        }

        /// <summary>
        /// Ids come from the SEQ_BIZ sequence as text; records, imported cases and tasks all draw
        /// from it.
        /// </summary>
        public static string NewId(DBFactory db) { return db.GetSequence("SEQ_BIZ").ToString(); }

        /// <summary>{success, data:{record fields}, flowstate}; a new form gets the user's unit and department.</summary>
        public virtual JObject InitUI(RequestParams RP)
        {
            var data = new JObject();
            using (DBFactory db = DBFactory.Local)
            {
                // A missing id is sent as empty text; when no row comes back, the form is treated
                // as new.
                DataTable dt = db.Query("select * from " + Table + " where id=:id", "id", RP["id"] ?? "");
                if (dt.Rows.Count > 0)
                    data = (JObject)Supervision.Common.Web.JSON.JSONHelper.Rows(dt, true)[0];
                else
                {
                    data["unitid"] = RP.Cookie(EnumCookiesName.UnitID) ?? "";
                    data["deptid"] = RP.Cookie(EnumCookiesName.DeptID) ?? "";
                }
            }
            // step names the class that answered, e.g. VerifyApply.
            return new JObject { ["success"] = true, ["step"] = Step, ["data"] = data };
        }

        /// <summary>Writes the form fields named like the table's columns; a form without id makes a new record at this step.</summary>
        public virtual SaveResult Save(RequestParams RP)
        {
            using (DBFactory db = DBFactory.Local)
            {
                List<string> cols = Columns(db, Table);
                string id = RP.RequestForm["id"];
                bool isNew = string.IsNullOrEmpty(id);
                var values = new Dictionary<string, object>();
                // Only form keys that name a table column are kept, compared lower-case, and empty
                // strings become null. id and flowstate can never be set from the form, so the
                // state moves only through Move.
                foreach (string k in RP.RequestForm.AllKeys)
                    if (k != null && cols.Contains(k.ToLower()) && k.ToLower() != "id" && k.ToLower() != "flowstate")
                        values[k.ToLower()] = RP.RequestForm[k] == "" ? null : RP.RequestForm[k];
                if (isNew)
                {
                    // The id is drawn before the insert and returned in the result.
                    id = NewId(db);
                    values["id"] = id;
                    // A step in no chain starts with an empty flowstate; subclasses may override
                    // NewState.
                    if (cols.Contains("flowstate")) values["flowstate"] = NewState;
                    if (cols.Contains("creator")) values["creator"] = RP.Cookie(EnumCookiesName.UserCode);
                    if (cols.Contains("createtime")) values["createtime"] = DateTime.Now;
                    // unitid and deptid come from the cookies only when the form did not post
                    // them.
                    if (cols.Contains("unitid") && !values.ContainsKey("unitid")) values["unitid"] = RP.Cookie(EnumCookiesName.UnitID);
                    if (cols.Contains("deptid") && !values.ContainsKey("deptid")) values["deptid"] = RP.Cookie(EnumCookiesName.DeptID);
                    db.ExecuteNonQuery("insert into " + Table + " (" + string.Join(",", values.Keys) + ") values (" + string.Join(",", values.Keys.Select(k => ":" + k)) + ")",
                        values.SelectMany(kv => new[] { kv.Key, kv.Value }).ToArray());
                }
                else if (values.Count > 0)
                {
                    // Runs only when at least one known column was posted. An existing record that
                    // posts none gets success without any query touching it.
                    int n = db.ExecuteNonQuery("update " + Table + " set " + string.Join(",", values.Keys.Select(k => k + "=:" + k)) + " where id=:id",
                        values.SelectMany(kv => new[] { kv.Key, kv.Value }).Concat(new object[] { "id", id }).ToArray());
                    // Zero rows changed means the id matched no record.
                    if (n == 0) return new SaveResult(false, id, "记录不存在");
                }
                return new SaveResult(true, id, "");
            }
        }

        /// <summary>
        /// Moves the record offset places along its chain, but only while it is still at this step.
        /// It then replaces the record's tasks with one for the new step, assigned to RP nextuser
        /// or else the current user. For example, VerifyApply + 1 gives FormalApply, while Formal +
        /// 1 gives end and no new task.
        /// </summary>
        private string Move(RequestParams RP, int offset)
        {
            string[] chain = Chain;
            int i = Array.IndexOf(chain, Step) + offset;
            // Going back from the first step is refused before anything is written.
            if (i < 0) return Json(false, "已是第一步");
            string to = i < chain.Length ? chain[i] : "end";
            string id = RP["id"];
            using (DBFactory db = DBFactory.Local)
            {
                // The flowstate condition makes the update change nothing when the record has
                // already moved or the id is wrong.
                if (db.ExecuteNonQuery("update " + Table + " set flowstate=:toState where id=:id and flowstate=:fromState", "toState", to, "id", id, "fromState", Step) == 0)
                    return Json(false, "记录不在本步骤");
                // Every task of the record in this table is removed, not only the current user's.
                db.ExecuteNonQuery("delete from t_task where bizid=:id and tablename=:t", "id", id, "t", Table);
                if (to != "end")
                    db.ExecuteNonQuery("insert into t_task (code, usercode, title, classname, bizid, tablename, createtime) values (:code, :usercode, :title, :classname, :bizid, :t, :createtime)",
                        "code", NewId(db), "usercode", RP["nextuser"] ?? RP.Cookie(EnumCookiesName.UserCode), "title", to, "classname", to, "bizid", id, "t", Table, "createtime", DateTime.Now);
            }
            return new JObject { ["success"] = true, ["flowstate"] = to }.ToString(Newtonsoft.Json.Formatting.None);
        }

        public string GoNext(RequestParams RP) { return Move(RP, 1); }
        public string GoBack(RequestParams RP) { return Move(RP, -1); }

        /// <summary>Hands this step of the record to RP "touser" to act for the current user.</summary>
        public string SetDelegate(RequestParams RP)
        {
            // The row opens at state 0; CancelDelegate deletes, and CompleteDelegate closes, rows
            // still at 0 for the same record and step.
            using (DBFactory db = DBFactory.Local)
                db.ExecuteNonQuery("insert into t_delegate (bizid, classname, fromuser, touser, state) values (:bizid, :classname, :fromuser, :touser, 0)",
                    "bizid", RP["id"], "classname", Step, "fromuser", RP.Cookie(EnumCookiesName.UserCode), "touser", RP["touser"]);
            return Json(true, "");
        }
        public string CancelDelegate(RequestParams RP)
        {
            // Removes every open delegation of this record and step; completed ones (state 1)
            // remain.
            using (DBFactory db = DBFactory.Local)
                db.ExecuteNonQuery("delete from t_delegate where bizid=:bizid and classname=:classname and state=0", "bizid", RP["id"], "classname", Step);
            return Json(true, "");
        }
        public string CompleteDelegate(RequestParams RP)
        {
            // success is true only when at least one open delegation was closed.
            using (DBFactory db = DBFactory.Local)
                return Json(db.ExecuteNonQuery("update t_delegate set state=1 where bizid=:bizid and classname=:classname and state=0", "bizid", RP["id"], "classname", Step) > 0, "");
        }
        public string ExistsDelegate(RequestParams RP)
        {
            using (DBFactory db = DBFactory.Local)
            {
                // When several delegations are open, the first row returned decides touser.
                DataTable dt = db.Query("select touser from t_delegate where bizid=:bizid and classname=:classname and state=0", "bizid", RP["id"], "classname", Step);
                return new JObject { ["success"] = true, ["exists"] = dt.Rows.Count > 0, ["touser"] = dt.Rows.Count > 0 ? Convert.ToString(dt.Rows[0][0]) : "" }.ToString(Newtonsoft.Json.Formatting.None);
            }
        }

        /// <summary>The attachments of a record (t_attachment by bizid).</summary>
        public static DataSet Attachments(string bizid, string dsTable)
        {
            // dsTable names the DataSet table for the caller; a null bizid is sent as empty text.
            var ds = new DataSet();
            using (DBFactory db = DBFactory.Local)
                db.LoadDataSet("select * from t_attachment where bizid=:bizid order by id", ds, dsTable, "bizid", bizid ?? "");
            return ds;
        }
    }

    /// <summary>A paged, searchable list of one table (or view) loaded into a DataSet table of the caller's name.</summary>
    public abstract class BizList
    {
        /// <summary>
        /// The DataSet table name the rows load into, also reported by InitUI.
        /// </summary>
        protected readonly string DsTable;
        /// <summary>
        /// A table, view or subquery; it is aliased x in every query.
        /// </summary>
        protected readonly string From;
        /// <summary>
        /// A fixed condition applied before any form filter; it must be valid SQL after where.
        /// </summary>
        protected readonly string Where;
        /// <summary>
        /// The column that Filter's query text matches; subclasses replace it, e.g. casename.
        /// </summary>
        protected string SearchColumn = "title";
        protected string OrderBy = "id desc";

        protected BizList(string dsTable, string from, string where = "1=1") { DsTable = dsTable; From = from; Where = where; }

        /// <summary>Extra conditions from the form, adding their values to args.</summary>
        protected virtual string Filter(NameValueCollection form, List<object> args)
        {
            // A null form or empty query adds no condition. For example, query abc gives " and
            // title like :q" with :q = "%abc%".
            string q = form == null ? null : form["query"];
            if (string.IsNullOrEmpty(q)) return "";
            args.Add("q"); args.Add("%" + q + "%");
            return " and " + SearchColumn + " like :q";
        }

        public virtual JObject InitUI(RequestParams RP)
        {
            // Returns the column names of From, lower-cased, without reading rows.
            using (DBFactory db = DBFactory.Local)
                return new JObject { ["success"] = true, ["table"] = DsTable, ["columns"] = new JArray(db.Query("select * from " + From + " x where 1=0").Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToLower())) };
        }

        protected DataSet Load(NameValueCollection form, out int total)
        {
            var args = new List<object>();
            // Filter runs first so its args are in place; the count and page queries share both
            // where and args.
            string where = " from " + From + " x where " + Where + Filter(form, args);
            int start = 0, limit = 0;
            // int.TryParse yields 0 on failure, so a missing start or limit reads as 0 and a limit
            // of 0 returns every row.
            int.TryParse(form == null ? null : form["start"], out start);
            int.TryParse(form == null ? null : form["limit"], out limit);
            var ds = new DataSet();
            using (DBFactory db = DBFactory.Local)
            {
                total = Convert.ToInt32(db.ExecuteScalar("select count(*)" + where, args.ToArray()));
                // For example, start 20 and limit 10 give "order by id desc limit 10 offset 20",
                // while total still counts every match.
                db.LoadDataSet("select *" + where + " order by " + OrderBy + (limit > 0 ? " limit " + limit + " offset " + start : ""), ds, DsTable, args.ToArray());
            }
            return ds;
        }

        /// <summary>
        /// Loads the full list and discards the rows to return only the total.
        /// </summary>
        public int GetRowCount(RequestParams RP) { int total; Load(RP.RequestForm, out total); return total; }
    }

    public abstract class BizListOut : BizList
    {
        protected BizListOut(string dsTable, string from, string where = "1=1") : base(dsTable, from, where) { }
        /// <summary>
        /// The paged rows, with total set to the count of all matches.
        /// </summary>
        public DataSet GetListData(RequestParams RP, out int total) { return Load(RP.RequestForm, out total); }
    }

    public abstract class BizListRef : BizList
    {
        protected BizListRef(string dsTable, string from, string where = "1=1") : base(dsTable, from, where) { }
        /// <summary>
        /// Load always overwrites total, whatever the caller passed in.
        /// </summary>
        public DataSet GetListData(RequestParams RP, ref int total) { return Load(RP.RequestForm, out total); }
    }
}
