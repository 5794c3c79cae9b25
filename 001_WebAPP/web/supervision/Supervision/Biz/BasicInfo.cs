// Units, basic search and supervision case records of the case-supervision system (lost with
// Supervision.Biz.BasicInfo / .CaseManagement).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using Supervision.Biz.Common;
using Supervision.Common;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.DataAccess;

namespace Supervision.Biz.BasicInfo
{
    public class Units : BizEntity
    {
        /// <summary>
        /// The form fields SummarizeSearch may filter on; each one also serves as the column name
        /// and the parameter name.
        /// </summary>
        private static readonly string[] QueryFields = { "name", "organnum", "address", "corporate", "phone", "property" };
        public Units(RequestParams RP) : base("tab_unit") { }

        /// <summary>
        /// Counts the whole filtered set, then loads one page of it into the DataSet table named
        /// table, passing args (name/value pairs) to both queries. A limit of 0 or less loads every
        /// row. For example, start 40 and limit 20 append "limit 20 offset 40", giving rows 41 to
        /// 60, while count still holds the full total.
        /// </summary>
        private static DataSet Page(string table, string from, string where, int start, int limit, out int count, params object[] args)
        {
            var ds = new DataSet();
            // One DBFactory serves both queries and is disposed after them.
            using (DBFactory db = DBFactory.Local)
            {
                count = Convert.ToInt32(db.ExecuteScalar("select count(*) from " + from + " " + where, args));
                db.LoadDataSet("select * from " + from + " " + where + (limit > 0 ? " limit " + limit + " offset " + start : ""), ds, table, args);
            }
            return ds;
        }

        /// <summary>
        /// A null unit id is sent as empty text.
        /// </summary>
        public DataSet GetUnit(string unitid) { return Db.Load("tab_unit", "select * from tab_unit where id=:id", "id", unitid ?? ""); }

        /// <summary>Everything attached to a unit, kept a minute in the cache under "unitid_UnitAttachData".</summary>
        public DataSetUnit GetAttachData(RequestParams RP)
        {
            // The unit id comes from the request, and each of the four queries below fills its own
            // table in the same DataSet.
            string u = RP["unitid"];
            var ds = new DataSetUnit();
            Db.Load(ds, "tab_unit_assets", "select * from tab_unit_assets where unitid=:u", "u", u);
            Db.Load(ds, "tab_person", "select * from tab_person where unitid=:u", "u", u);
            Db.Load(ds, "tab_unit_examination", "select * from tab_unit_examination where unitid=:u", "u", u);
            Db.Load(ds, "t_attachment", "select * from t_attachment where bizid=:u", "u", u);
            // Absolute expiry, so reads do not extend it; each call reloads and overwrites the
            // entry, and this method never reads the entry back.
            System.Web.HttpRuntime.Cache.Insert(u + "_UnitAttachData", ds, null, DateTime.Now.AddMinutes(1), System.Web.Caching.Cache.NoSlidingExpiration);
            return ds;
        }

        /// <summary>The areas of the units; query is the caller's where clause.</summary>
        public DataSet GetArea(string query, int start, int limit, out int count)
        {
            // Each area appears once in the derived table. query is placed after it as written, so
            // it must be empty or start with where. count is the number of distinct areas.
            return Page("tab_area", "(select distinct area from tab_unit) a", query, start, limit, out count);
        }

        /// <summary>
        /// The tree is built by ClueFileList from the same request.
        /// </summary>
        public string GetUnitsRightTree(RequestParams RP) { return new Supervision.Biz.CaseClue.ClueFileList(RP).GetNodeTree(RP); }

        public DataSet GetUnitByQuery(string query, int start, int limit, out int count)
        {
            // Query "school" becomes :q = "%school%", a containing match on name; a null query
            // gives "%%".
            return Page("tab_unit", "tab_unit", "where name like :q order by id", start, limit, out count, "q", "%" + query + "%");
        }

        /// <summary>
        /// Same rows as the t_attachment part of GetAttachData, taken through BizEntity.Attachments
        /// and ordered by id.
        /// </summary>
        public DataSet GetUnitAttachmentList(string unitid, RequestParams RP) { return Attachments(unitid, "t_attachment"); }
        public DataSet GetUnitExaminationList(string unitid, RequestParams RP) { return Db.Load("tab_unit_examination", "select * from tab_unit_examination where unitid=:u order by id", "u", unitid ?? ""); }
        public DataSet GetUnitPersonList(string unitid, RequestParams RP) { return Db.Load("tab_person", "select * from tab_person where unitid=:u order by id", "u", unitid ?? ""); }
        /// <summary>
        /// This list and the next differ only in the flag value they compare.
        /// </summary>
        public DataSet GetUnitCarList(string unitid, RequestParams RP) { return Db.Load("tab_unit_assets", "select * from tab_unit_assets where unitid=:u and flag='汽车' order by id", "u", unitid ?? ""); }
        public DataSet GetUnitHouseList(string unitid, RequestParams RP) { return Db.Load("tab_unit_assets", "select * from tab_unit_assets where unitid=:u and flag='房产' order by id", "u", unitid ?? ""); }

        /// <summary>Units by the fields of the query form: exact when isjqcx is 1, else containing.</summary>
        public DataSet SummarizeSearch(RequestParams RP, out int count)
        {
            // args collects name/value pairs in step with the :name placeholders added to where.
            var args = new List<object>();
            string where = "where 1=1";
            // Only fields filled in on the form add a condition; when none are filled, every unit
            // matches.
            foreach (string f in QueryFields.Where(f => !string.IsNullOrEmpty(RP[f])))
            {
                where += RP["isjqcx"] == "1" ? " and " + f + "=:" + f : " and " + f + " like :" + f;
                // With isjqcx "1" the raw text is bound for an exact match; otherwise it is
                // wrapped in % for a containing match. For example, name=abc with isjqcx=0 gives
                // "and name like :name" with :name = "%abc%".
                args.Add(f); args.Add(RP["isjqcx"] == "1" ? RP[f] : "%" + RP[f] + "%");
            }
            int start, limit;
            // A missing or bad start or limit parses to 0, so the whole result is returned from
            // the first row.
            int.TryParse(RP["start"], out start);
            int.TryParse(RP["limit"], out limit);
            return Page("tab_unit", "tab_unit", where + " order by id", start, limit, out count, args.ToArray());
        }
    }

    /// <summary>Persons by a JSON object of column → text the column contains.</summary>
    public class BasicSearch
    {
        /// <summary>
        /// Only properties whose lower-cased name is a tab_person column and whose value is not
        /// empty take part; the others are dropped. For example, {"Name":"li","Foo":"x"} gives "
        /// where 1=1 and name like :name" with :name = "%li%".
        /// </summary>
        private static string Where(string queryJson, List<object> args)
        {
            string where = " where 1=1";
            using (DBFactory db = DBFactory.Local)
            {
                // The column list is read once per table and then served from BizEntity's cache.
                List<string> cols = BizEntity.Columns(db, "tab_person");
                // A null or empty queryJson is read as {}, which leaves only the always-true
                // condition.
                foreach (var p in JObject.Parse(string.IsNullOrEmpty(queryJson) ? "{}" : queryJson).Properties().Where(p => cols.Contains(p.Name.ToLower()) && (string)p.Value != ""))
                {
                    where += " and " + p.Name.ToLower() + " like :" + p.Name.ToLower();
                    args.Add(p.Name.ToLower()); args.Add("%" + (string)p.Value + "%");
                }
            }
            return where;
        }

        /// <summary>
        /// Counts every match, then loads one page ordered by id; both go to JSONHelper, so the
        /// client gets the page together with the full total. start and limit that do not parse
        /// become 0, and a limit of 0 returns every row.
        /// </summary>
        public string Search(string queryJson, string start, string limit)
        {
            var args = new List<object>();
            string where = Where(queryJson, args);
            int s, l;
            int.TryParse(start, out s);
            int.TryParse(limit, out l);
            var ds = new DataSet();
            using (DBFactory db = DBFactory.Local)
            {
                // Both queries share the same where clause, so they receive the same args.
                int total = Convert.ToInt32(db.ExecuteScalar("select count(*) from tab_person" + where, args.ToArray()));
                db.LoadDataSet("select * from tab_person" + where + " order by id" + (l > 0 ? " limit " + l + " offset " + s : ""), ds, "tab_person", args.ToArray());
                return JSONHelper.DataSetToJSON(ds, "tab_person", total, true);
            }
        }

        public string SearchCount(string queryJson)
        {
            var args = new List<object>();
            string where = Where(queryJson, args);
            // Same filter as Search, returning only the total as text.
            using (DBFactory db = DBFactory.Local) return Convert.ToString(db.ExecuteScalar("select count(*) from tab_person" + where, args.ToArray()));
        }
    }
}

namespace Supervision.Biz.CaseManagement
{
    /// <summary>The fields of a supervision case record and their headers.</summary>
    public class MultiSelect
    {
        /// <summary>
        /// Each call builds a new dictionary of field name to header. Search, SupervisionCaseRecord
        /// and CaseRecordImport all take their fields from here, so a field added here becomes both
        /// filterable and importable.
        /// </summary>
        public Dictionary<string, string> GetFromField()
        {
            return new Dictionary<string, string>
            {
                { "casecode", "案件编号" }, { "casename", "案件名称" }, { "personname", "姓名" }, { "duty", "职务" }, { "caseproperty", "案件性质" }, { "filingdate", "立案日期" }
            };
        }
    }

    public static class Search
    {
        /// <summary>
        /// The result is a one-table DataSet named "fieldinfo" holding one field/header row per
        /// entry of MultiSelect.
        /// </summary>
        public static DataSet GetFieldInfo(RequestParams RP)
        {
            var dt = new DataTable("fieldinfo");
            dt.Columns.Add("field"); dt.Columns.Add("header");
            foreach (var kv in new MultiSelect().GetFromField()) dt.Rows.Add(kv.Key, kv.Value);
            var ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }
    }

    public class SupervisionCaseRecord : BizListOut
    {
        /// <summary>
        /// Quick search matches casename instead of BizList's default title column.
        /// </summary>
        public SupervisionCaseRecord() : base("tab_supervisionrecord", "tab_supervisionrecord") { SearchColumn = "casename"; }
        public SupervisionCaseRecord(RequestParams RP) : this() { }

        /// <summary>Records whose fields are among the comma-separated values chosen for them.</summary>
        private DataSet Selected(NameValueCollection form, bool page, out int count)
        {
            var args = new List<object>();
            string where = " where 1=1";
            foreach (string f in new MultiSelect().GetFromField().Keys.Where(k => !string.IsNullOrEmpty(form[k])))
            {
                string[] vals = form[f].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                where += " and " + f + " in (" + string.Join(",", vals.Select((v, i) => ":" + f + i)) + ")";
                for (int i = 0; i < vals.Length; i++) { args.Add(f + i); args.Add(vals[i]); }
            }
            int start, limit;
            int.TryParse(form["start"], out start);
            int.TryParse(form["limit"], out limit);
            var ds = new DataSet();
            using (DBFactory db = DBFactory.Local)
            {
                // count covers every matching record, whatever the paging.
                count = Convert.ToInt32(db.ExecuteScalar("select count(*) from tab_supervisionrecord" + where, args.ToArray()));
                db.LoadDataSet("select * from tab_supervisionrecord" + where + " order by id" + (page && limit > 0 ? " limit " + limit + " offset " + start : ""), ds, "tab_supervisionrecord", args.ToArray());
            }
            return ds;
        }

        /// <summary>
        /// The list pages from the posted form. The row count and the export both load every match,
        /// and the export reads its choices from the query string instead of the form.
        /// </summary>
        public DataSet GetMutiSelectorList(RequestParams RP, out int count) { return Selected(RP.RequestForm, true, out count); }
        public int GetMutiSelectorRowCount(RequestParams RP) { int c; Selected(RP.RequestForm, false, out c); return c; }
        public DataSet GetMutiSelectorEXPList(RequestParams RP) { int c; return Selected(RP.QueryString, false, out c); }
    }

    /// <summary>Imports supervision case records from an Excel sheet whose first row holds the headers (or field names).</summary>
    public class CaseRecordImport
    {
        public CaseRecordImport(RequestParams RP) { }

        /// <summary>
        /// Reads every row of the sheet into memory, maps header cells to fields, then inserts one
        /// record for each later row. It returns false without writing anything when there are
        /// fewer than two rows or no header cell matches a field.
        /// </summary>
        public bool Import(RequestParams RP, string path)
        {
            Dictionary<string, string> fields = new MultiSelect().GetFromField();
            var rows = new List<object[]>();
            using (var stream = System.IO.File.OpenRead(path))
            using (var reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = reader.GetValue(i);
                    rows.Add(row);
                }
            if (rows.Count < 2) return false;
            var map = new List<string>();
            foreach (object h in rows[0])
                map.Add(fields.Keys.Contains(Convert.ToString(h)) ? Convert.ToString(h) : fields.FirstOrDefault(kv => kv.Value == Convert.ToString(h)).Key);
            if (map.All(m => m == null)) return false;
            using (DBFactory db = DBFactory.Local)
                for (int r = 1; r < rows.Count; r++)
                {
                    // Each record gets a fresh SEQ_BIZ id, the user's unit from the cookie and the
                    // current time; args holds name/value pairs.
                    var args = new List<object> { "id", BizEntity.NewId(db), "unitid", RP.Cookie(EnumCookiesName.UnitID), "createtime", DateTime.Now };
                    for (int c = 0; c < map.Count; c++)
                        if (map[c] != null) { args.Add(map[c]); args.Add(c >= rows[r].Length || rows[r][c] == null ? null : rows[r][c] is DateTime d ? (object)d : Convert.ToString(rows[r][c])); }
                    // Every even slot of args is a column name, so names lists the inserted
                    // columns in order, e.g. id, unitid, createtime, casecode.
                    var names = Enumerable.Range(0, args.Count / 2).Select(i => (string)args[i * 2]).ToList();
                    db.ExecuteNonQuery("insert into tab_supervisionrecord (" + string.Join(",", names) + ") values (" + string.Join(",", names.Select(n => ":" + n)) + ")", args.ToArray());
                }
            // Reached after every data row has been inserted.
            return true;
        }
    }
}
