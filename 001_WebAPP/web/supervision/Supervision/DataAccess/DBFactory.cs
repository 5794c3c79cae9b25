// The case-supervision data access (lost with Supervision.DataAccess): one database, the
// "SupervisionLocal" connection string, reached through System.Data.OracleClient.
using System;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Linq;

namespace Supervision.DataAccess
{
    public class DBFactory : IDisposable
    {
        private readonly OracleConnection conn;

        public DBFactory(string connectionString) { conn = new OracleConnection(connectionString); }

        /// <summary>A new factory on the local database.</summary>
        public static DBFactory Local
        {
            get { return new DBFactory(ConfigurationManager.ConnectionStrings["SupervisionLocal"].ConnectionString); }
        }

        private OracleCommand Command(string sql, object[] args)
        {
            if (conn.State != ConnectionState.Open) conn.Open();
            var cmd = new OracleCommand(sql, conn);
            for (int i = 0; i < args.Length; i += 2) cmd.Parameters.Add((string)args[i], args[i + 1] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>The rows are read at once, so the connection stays free for further calls.</summary>
        public IDataReader ExecuteReader(string sql, params object[] args)
        {
            var dt = new DataTable();
            using (var da = new OracleDataAdapter(Command(sql, args))) da.Fill(dt);
            return dt.CreateDataReader();
        }

        public void LoadDataSet(string sql, DataSet ds, string table, params object[] args)
        {
            using (var da = new OracleDataAdapter(Command(sql, args))) da.Fill(ds, table);
        }

        /// <summary>Args are name/value pairs for the ":name" markers.</summary>
        public DataTable Query(string sql, params object[] args)
        {
            var ds = new DataSet();
            LoadDataSet(sql, ds, "t", args);
            return ds.Tables[0];
        }

        public int ExecuteNonQuery(string sql, params object[] args) { return Command(sql, args).ExecuteNonQuery(); }

        public object ExecuteScalar(string sql, params object[] args) { return Command(sql, args).ExecuteScalar(); }

        public decimal GetSequence(string name)
        {
            if (!name.All(ch => char.IsLetterOrDigit(ch) || ch == '_')) throw new ArgumentException(name);
            return Convert.ToDecimal(ExecuteScalar("select " + name + ".NEXTVAL from dual"));
        }

        /// <summary>Writes the table's added, changed and deleted rows back; the first column is the key.</summary>
        public void UpdateDataSet(DataSet ds, string table)
        {
            DataTable dt = ds.Tables[table];
            string key = dt.Columns[0].ColumnName;
            var cols = dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
            foreach (DataRow r in dt.Rows)
            {
                var args = cols.SelectMany(c => new object[] { "p_" + c, r.RowState == DataRowState.Deleted ? null : r[c] }).ToList();
                switch (r.RowState)
                {
                    case DataRowState.Added:
                        ExecuteNonQuery("insert into " + table + " (" + string.Join(",", cols) + ") values (" + string.Join(",", cols.Select(c => ":p_" + c)) + ")", args.ToArray());
                        break;
                    case DataRowState.Modified:
                        args.AddRange(new object[] { "k", r[key, DataRowVersion.Original] });
                        ExecuteNonQuery("update " + table + " set " + string.Join(",", cols.Select(c => c + "=:p_" + c)) + " where " + key + "=:k", args.ToArray());
                        break;
                    case DataRowState.Deleted:
                        ExecuteNonQuery("delete from " + table + " where " + key + "=:k", "k", r[key, DataRowVersion.Original]);
                        break;
                }
            }
            dt.AcceptChanges();
        }

        /// <summary>Closes the connection; a later call opens it again (the forum pages call on after disposing).</summary>
        public void Dispose() { conn.Close(); }
    }
}
