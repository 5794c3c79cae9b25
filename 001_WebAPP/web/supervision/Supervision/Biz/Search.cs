// Full-text and relation search of the case-supervision system (lost with Supervision.Biz.Search
// and Supervision.Search.RelationSearch): LIKE search over the v_fulltext view, searched words
// counted in t_searchword, and the tables related to a person.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using Supervision.Biz.Common;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.DataAccess;

namespace Supervision.Biz.Search
{
    /// <summary>
    /// Answers keyword and person-relation queries by running SQL through DBFactory.Local, and each
    /// method opens and disposes its own connection. FullTextSearch runs a counted, paged LIKE
    /// query over v_fulltext. When asked, it also raises the keyword's tally in t_searchword, and
    /// the two suggestion methods rank words by that tally. FullTextSearchTest only forwards to
    /// FullTextSearch. The relation classes all key on the request's personid. Rel holds the
    /// person-linked tables and loads one of them. Search counts rows in every such table.
    /// GetSearchData turns rows into Node objects or returns one table's rows.
    /// </summary>
    public class FullTextSearch
    {
        public RequestParams RequestParams { get; set; }

        /// <summary>Records whose title or text holds the keyword, table "Result"; lx limits them to one kind (case, clue, xf, person).</summary>
        public DataSet Search(string keyw, int start, int limit, string lx, out int count)
        {
            // The count query and the page query share one FROM/WHERE tail, so the total always
            // matches the rows paged through. The kind test is added only for a non-empty lx, for
            // example lx "case" appends " and lx=:lx".
            string where = " from v_fulltext where (title like :k or content like :k)" + (string.IsNullOrEmpty(lx) ? "" : " and lx=:lx");
            // Arguments are name/value pairs. The keyword is wrapped in % so it can match
            // anywhere, and a null or empty keyword becomes "%%", which matches any non-null title
            // or content. lx is always bound, with null passed as "".
            object[] args = { "k", "%" + keyw + "%", "lx", lx ?? "" };
            var ds = new DataSet();
            using (DBFactory db = DBFactory.Local)
            {
                // The total ignores start and limit, so count is the size of the whole result, not
                // of the page.
                count = Convert.ToInt32(db.ExecuteScalar("select count(*)" + where, args));
                // A limit of 0 or less loads every row. Otherwise, start 20 with limit 10 appends
                // " limit 10 offset 20", which is the third page of ten. Ordering by lx, then id
                // keeps the page boundaries stable between calls.
                db.LoadDataSet("select *" + where + " order by lx, id" + (limit > 0 ? " limit " + limit + " offset " + start : ""), ds, "Result", args);
            }
            return ds;
        }

        /// <summary>{result, max}; with blCount the keyword's search count goes up.</summary>
        public string SearchUtmost(string keyw, int start, int limit, bool blCount, string filter)
        {
            // Counting runs before the search and only for a non-empty keyword. If the update
            // touches no row, the word is new and is inserted with hits 1, so the third search for
            // a word leaves hits at 3.
            if (blCount && !string.IsNullOrEmpty(keyw))
                using (DBFactory db = DBFactory.Local)
                    if (db.ExecuteNonQuery("update t_searchword set hits=hits+1 where words=:w", "w", keyw) == 0)
                        db.ExecuteNonQuery("insert into t_searchword (words, hits) values (:w, 1)", "w", keyw);
            int count;
            DataSet ds = Search(keyw, start, limit, filter, out count);
            // max carries the full count from Search, while result holds only the current page of
            // rows.
            return new JObject { ["result"] = JSONHelper.Rows(ds.Tables["Result"], true), ["max"] = count }.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// Loads a query into a table named "words" and returns it as JSON. Both suggestion methods
        /// go through this helper.
        /// </summary>
        private static string Words(string sql, params object[] args)
        {
            var ds = new DataSet();
            using (DBFactory db = DBFactory.Local) db.LoadDataSet(sql, ds, "words", args);
            return JSONHelper.DataSetToJSON(ds, "words");
        }

        /// <summary>Searched words that hold the keyword or are held by it, most searched first.</summary>
        public string SearchRelatedRec(string keyw)
        {
            // A stored word qualifies if it contains the keyword or the keyword contains it, and
            // the keyword itself is excluded. For keyword "abcd", both "abcde" and "bc" qualify.
            // At most ten are returned, most hits first.
            return Words("select words, hits from t_searchword where words<>:w and (words like :k or :w like concat('%', words, '%')) order by hits desc limit 10", "w", keyw ?? "", "k", "%" + keyw + "%");
        }

        /// <summary>Searched words starting like the keyword, most searched first.</summary>
        public string SearchMaybeRec(string keyw)
        {
            // Only the keyword's first character is used as the prefix, so "abc" suggests any word
            // starting with "a". A null or empty keyword gives the pattern "%", so any word other
            // than "" qualifies.
            return Words("select words, hits from t_searchword where words<>:w and words like :k order by hits desc limit 10", "w", keyw ?? "", "k", (string.IsNullOrEmpty(keyw) ? "" : keyw.Substring(0, 1)) + "%");
        }
    }

    /// <summary>The earlier variant of the full-text search: the same search with a kind filter.</summary>
    public class FullTextSearchTest
    {
        public RequestParams RequestParams { get; set; }
        /// <summary>
        /// The parameters come in a different order, and filterType goes to Search's lx position.
        /// </summary>
        public DataSet SearchTest(string keyw, int start, int limit, out int count, string filterType) { return new FullTextSearch().Search(keyw, start, limit, filterType, out count); }
        /// <summary>
        /// A null filter means every kind is searched.
        /// </summary>
        public string SearchUtmost(string keyw, int start, int limit, bool blCount) { return new FullTextSearch().SearchUtmost(keyw, start, limit, blCount, null); }
        public string SearchUtmostFilter(string keyw, int start, int limit, bool blCount, string filtertype) { return new FullTextSearch().SearchUtmost(keyw, start, limit, blCount, filtertype); }
    }
}

namespace Supervision.Search.RelationSearch
{
    /// <summary>
    /// leaf is true for asset and unit nodes and false for person nodes, which GetXGSJRYNode
    /// returns.
    /// </summary>
    public class Node
    {
        public string id { get; set; }
        public string text { get; set; }
        public string type { get; set; }
        public bool leaf { get; set; }
    }

    internal static class Rel
    {
        /// <summary>
        /// Order matters. Getassets takes the first five entries, which are the five
        /// tab_person_assets_ tables. GetAttachData counts all fourteen.
        /// </summary>
        public static readonly string[] PersonTables =
        {
            "tab_person_assets_bank", "tab_person_assets_car", "tab_person_assets_house", "tab_person_assets_others", "tab_person_assets_salary",
            "tab_p_familymember", "tab_person_job", "tab_s_govstock", "faren_info", "tab_s_hzprojects", "otherappellee", "t_caseclue", "tab_person_xf", "t_case"
        };
        /// <summary>
        /// Loads every row of the given table whose personid equals the request's personid, into a
        /// DataSet table named after the table. A missing personid is queried as "". Every caller
        /// passes a name from PersonTables.
        /// </summary>
        public static DataSet Of(string table, RequestParams RP)
        {
            var ds = new DataSet();
            using (DBFactory db = DBFactory.Local) db.LoadDataSet("select * from " + table + " where personid=:p order by id", ds, table, "p", RP["personid"] ?? "");
            return ds;
        }
    }

    public class Search
    {
        /// <summary>How many rows each related table holds for the person.</summary>
        public string GetAttachData(RequestParams RP)
        {
            // Builds one JSON property per PersonTables entry with its row count, all on one
            // connection, for example {"tab_person_assets_bank":2,...}.
            var o = new JObject();
            using (DBFactory db = DBFactory.Local)
                foreach (string t in Rel.PersonTables)
                    o[t] = Convert.ToInt32(db.ExecuteScalar("select count(*) from " + t + " where personid=:p", "p", RP["personid"] ?? ""));
            return o.ToString(Newtonsoft.Json.Formatting.None);
        }
    }

    public class GetSearchData
    {
        /// <summary>One node per kind of asset the person has.</summary>
        public List<Node> Getassets(RequestParams RP)
        {
            var nodes = new List<Node>();
            // This relies on the first five PersonTables entries being the asset tables.
            foreach (string t in Rel.PersonTables.Take(5))
            {
                int n = Rel.Of(t, RP).Tables[0].Rows.Count;
                // A table with no rows gives no node. The label drops the "tab_person_assets_"
                // prefix and appends the count, so tab_person_assets_car with 2 rows becomes
                // "car(2)".
                if (n > 0) nodes.Add(new Node { id = t, text = t.Substring("tab_person_assets_".Length) + "(" + n + ")", type = "assets", leaf = true });
            }
            return nodes;
        }

        public List<Node> Gettab_unit(RequestParams RP)
        {
            var ds = new DataSet();
            using (DBFactory db = DBFactory.Local)
                db.LoadDataSet("select u.id, u.name from tab_unit u join tab_person p on p.unitid=u.id where p.id=:p", ds, "tab_unit", "p", RP["personid"] ?? "");
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => new Node { id = Convert.ToString(r["id"]), text = Convert.ToString(r["name"]), type = "unit", leaf = true }).ToList();
        }

        /// <summary>The other persons of the cases the person is in.</summary>
        public List<Node> GetXGSJRYNode(RequestParams RP)
        {
            var ds = new DataSet();
            // The self-join pairs the person's T_CASE_XGSJRY rows with every other person on the
            // same caseid. distinct keeps someone shared across several cases to one node.
            using (DBFactory db = DBFactory.Local)
                db.LoadDataSet("select distinct p.id, p.name from T_CASE_XGSJRY a join T_CASE_XGSJRY b on b.caseid=a.caseid and b.personid<>a.personid join tab_person p on p.id=b.personid where a.personid=:p",
                    ds, "person", "p", RP["personid"] ?? "");
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => new Node { id = Convert.ToString(r["id"]), text = Convert.ToString(r["name"]), type = "person", leaf = false }).ToList();
        }

        /// <summary>
        /// Each method returns Rel.Of for the table in its name. Together they cover all fourteen
        /// PersonTables entries.
        /// </summary>
        public DataSet Gettab_person_assets_bank(RequestParams RP) { return Rel.Of("tab_person_assets_bank", RP); }
        public DataSet Gettab_person_assets_car(RequestParams RP) { return Rel.Of("tab_person_assets_car", RP); }
        public DataSet Gettab_person_assets_house(RequestParams RP) { return Rel.Of("tab_person_assets_house", RP); }
        public DataSet Gettab_person_assets_others(RequestParams RP) { return Rel.Of("tab_person_assets_others", RP); }
        public DataSet Gettab_person_assets_salary(RequestParams RP) { return Rel.Of("tab_person_assets_salary", RP); }
        public DataSet Gettab_p_familymember(RequestParams RP) { return Rel.Of("tab_p_familymember", RP); }
        public DataSet Gett_caseclue(RequestParams RP) { return Rel.Of("t_caseclue", RP); }
        public DataSet Gettab_person_xf(RequestParams RP) { return Rel.Of("tab_person_xf", RP); }
        public DataSet Gett_case(RequestParams RP) { return Rel.Of("t_case", RP); }
        public DataSet Gettab_person_job(RequestParams RP) { return Rel.Of("tab_person_job", RP); }
        public DataSet Gettab_s_govstock(RequestParams RP) { return Rel.Of("tab_s_govstock", RP); }
        public DataSet Getfaren_info(RequestParams RP) { return Rel.Of("faren_info", RP); }
        public DataSet Gettab_s_hzprojects(RequestParams RP) { return Rel.Of("tab_s_hzprojects", RP); }
        public DataSet Getotherappellee(RequestParams RP) { return Rel.Of("otherappellee", RP); }
    }
}
