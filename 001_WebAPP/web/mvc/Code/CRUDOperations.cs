/*
 * Server-side data tables work here in two steps: PageRec.GetPageValue turns a jQuery DataTables
 * request into a TablePagination, and CRUDOperations turns that into a stored-procedure call. All
 * the paged methods share PagedCommand's six parameters, and the variants add @type or
 * @Param1/@Param2. Other methods build SqlCommands for dropdowns, edit lookups and soft deletes
 * that set isdeleted=1, and they run them through the inherited SqlBuilder helpers. The classes in
 * the BAL namespace derive from the WebApp.BAL ones, so the same members can be reached under
 * either name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using DAL;

namespace WebApp.BAL
{
    /// <summary>One page request of a server-side data table (see BAL.PageRec).</summary>
    public class TablePagination
    {
        /// <summary>
        /// 1-based page number, as computed by GetPageValue.
        /// </summary>
        public int pageno { get; set; }
        /// <summary>
        /// Rows per page. int.MaxValue means all rows.
        /// </summary>
        public int length { get; set; }
        public string serchby { get; set; }
        public string serchtexxt { get; set; }
        public string sortColumn { get; set; }
        public string sortColumnDir { get; set; }
    }

    /// <summary>Generic reads and soft deletes shared by the controllers.</summary>
    public class CRUDOperations : SqlBuilder
    {
        /// <summary>Rows of a dropdown: the key as sys_id and the text as name.</summary>
        public DataTable GetddlData(string table, string keyColumn, string textColumn)
        {
            // Table and column names are concatenated inside brackets, while the rows come back as
            // fixed column names sys_id and name. Rows marked deleted are left out.
            SqlCommand cmd = new SqlCommand("select [" + keyColumn + "] sys_id,[" + textColumn + "] name from [" + table + "] where isdeleted=0");
            return GetDataTable(cmd);
        }

        /// <summary>Runs the given query with @sys_id bound to <paramref name="id"/>.</summary>
        public DataTable GetEditDetails(string query, string id)
        {
            SqlCommand cmd = new SqlCommand(query);
            // A null id is sent as DBNull, so the query compares @sys_id with NULL.
            cmd.Parameters.AddWithValue("@sys_id", (object)id ?? DBNull.Value);
            return GetDataTable(cmd);
        }

        /// <summary>Calls a paged list procedure: table 0 holds the page, table 1 the count (column c).</summary>
        public DataSet GetDatatableList(TablePagination pagination, string usp)
        {
            return GetDataSet(PagedCommand(pagination, usp));
        }

        public DataSet GetDatatabletypeList(TablePagination pagination, string usp, string type)
        {
            SqlCommand cmd = PagedCommand(pagination, usp);
            // A null type is sent as an empty string, unlike the DBNull used for a null id in
            // GetEditDetails.
            cmd.Parameters.AddWithValue("@type", (object)type ?? "");
            return GetDataSet(cmd);
        }

        public DataSet gatdatalistwithparameter(TablePagination pagination, string usp, string param1, string param2)
        {
            SqlCommand cmd = PagedCommand(pagination, usp);
            cmd.Parameters.AddWithValue("@Param1", (object)param1 ?? "");
            cmd.Parameters.AddWithValue("@Param2", (object)param2 ?? "");
            return GetDataSet(cmd);
        }

        /// <summary>Marks the row with that sysid deleted.</summary>
        public JsonMessage Delete(int id, string table)
        {
            // Soft delete keyed on the sysid column. The same deleted message is returned whether
            // or not any row changed.
            SqlCommand cmd = new SqlCommand("update [" + table + "] set isdeleted=1 where sysid=@sysid");
            cmd.Parameters.AddWithValue("@sysid", id);
            ExecuteNonQuery(cmd);
            return Config.NotificationMessage.DeletedMessage();
        }

        /// <summary>Marks the child rows of that parent deleted.</summary>
        public JsonMessage NestedDelete(int id, string table, string parentColumn)
        {
            // Marks every row whose parent column equals id, so one call can delete many rows.
            SqlCommand cmd = new SqlCommand("update [" + table + "] set isdeleted=1 where [" + parentColumn + "]=@sysid");
            cmd.Parameters.AddWithValue("@sysid", id);
            ExecuteNonQuery(cmd);
            return Config.NotificationMessage.DeletedMessage();
        }

        /// <summary>
        /// CommandType.StoredProcedure makes usp a procedure name, and the six parameter names are
        /// fixed, so every list procedure must declare all six.
        /// </summary>
        static SqlCommand PagedCommand(TablePagination p, string usp)
        {
            SqlCommand cmd = new SqlCommand(usp);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@intPageNo", p.pageno);
            cmd.Parameters.AddWithValue("@intPageSize", p.length);
            cmd.Parameters.AddWithValue("@strSearchBy", p.serchby);
            cmd.Parameters.AddWithValue("@strSearchText", p.serchtexxt);
            cmd.Parameters.AddWithValue("@strOrderBy", p.sortColumn);
            cmd.Parameters.AddWithValue("@strOrderdir", p.sortColumnDir);
            return cmd;
        }
    }

    /// <summary>
    /// Derives from BAL.PageRec so that GetPageValue can also be reached as WebApp.BAL.PageRec.
    /// </summary>
    public class PageRec : global::BAL.PageRec { }
}

namespace BAL
{
    public class CRUDOperations : WebApp.BAL.CRUDOperations { }

    /// <summary>Reads the jQuery DataTables server-side request (start, length, search, order).</summary>
    public class PageRec
    {
        public static WebApp.BAL.TablePagination GetPageValue(HttpRequestBase request)
        {
            int start = Config.DatatypeEx.AsInt(request["start"]);
            int length = Config.DatatypeEx.AsInt(request["length"]);
            // A length of 0 falls back to 10 rows, which also keeps the division below from
            // dividing by zero.
            if (length == 0) length = 10;
            // DataTables sends -1 for "show all". int.MaxValue then gives pageno 1 for any start
            // below it.
            if (length < 0) length = int.MaxValue;
            string orderColumn = request["order[0][column]"];
            return new WebApp.BAL.TablePagination
            {
                pageno = start / length + 1,
                length = length,
                serchby = request["searchby"] ?? "",
                serchtexxt = request["search[value]"] ?? "",
                sortColumn = orderColumn == null ? "" : request["columns[" + orderColumn + "][data]"] ?? "",
                sortColumnDir = request["order[0][dir]"] ?? "asc"
            };
        }
    }
}
