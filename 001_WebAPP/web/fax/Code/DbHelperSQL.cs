// Data access of the fax site: System.Data.SqlClient on connection string "FaxConnection".
// Values go as parameters @p0, @p1 ... in the order given (null and an unset DateTime as NULL); an array value becomes a list
// (@p3 -> @p3_0,@p3_1 ...) for IN (...).
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace Fax.SQLServerDAL
{
    public static class DbHelperSQL
    {
        public static string ConnectionString
        {
            // Looked up on every call, so each connection uses the current configuration.
            get { return ConfigurationManager.ConnectionStrings["FaxConnection"].ConnectionString; }
        }

        static SqlCommand Command(SqlConnection con, string sql, object[] args)
        {
            // CommandText is set only at the end, after the array placeholders have been
            // rewritten.
            SqlCommand cmd = new SqlCommand("", con);
            for (int i = 0; i < args.Length; i++)
            {
                string name = "@p" + i;
                if (args[i] is Array)
                {
                    Array list = (Array)args[i];
                    string names = "NULL";
                    for (int j = 0; j < list.Length; j++)
                    {
                        cmd.Parameters.AddWithValue(name + "_" + j, list.GetValue(j) ?? DBNull.Value);
                        names = (j == 0 ? "" : names + ",") + name + "_" + j;
                    }
                    // \b keeps @p1 from matching inside @p10 or @p1_0. An empty array leaves
                    // "NULL", so IN (NULL) matches no row.
                    sql = Regex.Replace(sql, name + @"\b", names);
                }
                else cmd.Parameters.AddWithValue(name, args[i] == null || args[i] is DateTime && (DateTime)args[i] == DateTime.MinValue ? DBNull.Value : args[i]);
            }
            cmd.CommandText = sql;
            return cmd;
        }

        public static DataSet Query(string sql, params object[] args)
        {
            using (SqlConnection con = new SqlConnection(ConnectionString))
            {
                DataSet ds = new DataSet();
                // The adapter opens and closes the connection itself, so Query does not call Open.
                new SqlDataAdapter(Command(con, sql, args)).Fill(ds);
                return ds;
            }
        }

        public static DataTable Table(string sql, params object[] args)
        {
            return Query(sql, args).Tables[0];
        }

        public static int Execute(string sql, params object[] args)
        {
            using (SqlConnection con = new SqlConnection(ConnectionString))
            {
                con.Open();
                return Command(con, sql, args).ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (SqlConnection con = new SqlConnection(ConnectionString))
            {
                con.Open();
                object o = Command(con, sql, args).ExecuteScalar();
                // A NULL result or no row at all gives null.
                return o == DBNull.Value ? null : o;
            }
        }

        public static int Count(string sql, params object[] args)
        {
            // A null scalar counts as 0.
            return Convert.ToInt32(Scalar(sql, args) ?? 0);
        }

        /// <summary>One page of "SELECT ... FROM ... WHERE ..." (newest first by orderBy), and the count of all rows.</summary>
        public static DataSet Page(string select, string fromWhere, string orderBy, int pageSize, int pageIndex, out int total, params object[] args)
        {
            total = Count("SELECT COUNT(*) " + fromWhere, args);
            object[] all = new object[args.Length + 2];
            args.CopyTo(all, 0);
            all[args.Length] = pageSize;
            // The page offset is (pageIndex - 1) * pageSize, with index 0 treated like 1. For
            // example, page 3 of 20 gives an offset of 40. With three caller arguments, LIMIT is
            // @p3 and OFFSET is @p4.
            all[args.Length + 1] = Math.Max(0, pageIndex - 1) * pageSize;
            return Query(select + " " + fromWhere + " ORDER BY " + orderBy + " LIMIT @p" + args.Length + " OFFSET @p" + (args.Length + 1), all);
        }

        /// <summary>Fills a new T from the row's columns of the same names.</summary>
        public static T ToModel<T>(DataRow row) where T : new()
        {
            T m = new T();
            // Columns without a matching writable property are ignored, and DBNull values leave
            // the property at its default.
            foreach (var p in typeof(T).GetProperties())
                if (p.CanWrite && row.Table.Columns.Contains(p.Name) && row[p.Name] != DBNull.Value)
                    p.SetValue(m, Convert.ChangeType(row[p.Name], p.PropertyType), null);
            return m;
        }

        public static T First<T>(string sql, params object[] args) where T : new()
        {
            DataTable t = Table(sql, args);
            // No row gives default(T), which is null for a class model.
            return t.Rows.Count == 0 ? default(T) : ToModel<T>(t.Rows[0]);
        }

        /// <summary>Inserts the model's readable properties named in columns (comma list) into table.</summary>
        public static int Insert(string table, string columns, object model)
        {
            string[] cols = columns.Split(',');
            object[] args = new object[cols.Length];
            string names = "";
            for (int i = 0; i < cols.Length; i++)
            {
                // Every listed name must be a public property of the model; otherwise GetProperty
                // returns null and the call throws.
                args[i] = model.GetType().GetProperty(cols[i].Trim()).GetValue(model, null);
                names += (i == 0 ? "@p" : ",@p") + i;
            }
            return Execute("INSERT INTO " + table + " (" + columns + ") VALUES (" + names + ")", args);
        }

        /// <summary>The quoted list the pages build ('A','B',...) as values.</summary>
        public static string[] SplitQuoted(string list)
        {
            ArrayList values = new ArrayList();
            foreach (string s in (list ?? "").Split(','))
            {
                // For example, "'A', 'B',&nbsp;" gives A and B; empty entries and &nbsp; are
                // dropped, and null gives an empty array.
                string v = s.Trim().Trim('\'').Trim();
                if (v.Length > 0 && v != "&nbsp;") values.Add(v);
            }
            return (string[])values.ToArray(typeof(string));
        }
    }
}
