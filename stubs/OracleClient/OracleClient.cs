// Stands in for System.Data.OracleClient (Oracle's ADO.NET provider, which needs Oracle's native
// client): the same class names, handing each call on to MariaDB through MySqlConnector. Every
// connection runs with sql_mode=ORACLE and strict mode (an invalid date or number is refused, as
// Oracle refuses it); ":name" parameter markers become "@name".
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleConnection : DbConnection
    {
        internal readonly MySqlConnection Inner;
        public OracleConnection() : this("") { }
        public OracleConnection(string connectionString) { Inner = new MySqlConnection(connectionString); }
        public override string ConnectionString { get => Inner.ConnectionString; set => Inner.ConnectionString = value; }
        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Close() => Inner.Close();
        public override void Open()
        {
            Inner.Open();
            using (var c = new MySqlCommand("SET SESSION sql_mode='ORACLE,STRICT_ALL_TABLES'", Inner)) c.ExecuteNonQuery();
        }
        public new OracleTransaction BeginTransaction() => new OracleTransaction(this, Inner.BeginTransaction());
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new OracleTransaction(this, Inner.BeginTransaction(isolationLevel));
        public new OracleCommand CreateCommand() => new OracleCommand("", this);
        protected override DbCommand CreateDbCommand() => CreateCommand();
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
    }

    public sealed class OracleTransaction : DbTransaction
    {
        internal readonly MySqlTransaction Inner;
        private readonly OracleConnection conn;
        internal OracleTransaction(OracleConnection c, MySqlTransaction t) { conn = c; Inner = t; }
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        protected override DbConnection DbConnection => conn;
        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
    }

    public sealed class OracleCommand : DbCommand
    {
        private readonly MySqlCommand inner = new MySqlCommand();
        private OracleConnection conn;
        private OracleTransaction tran;
        private readonly OracleParameterCollection parameters = new OracleParameterCollection();
        public OracleCommand() { }
        public OracleCommand(string commandText) { CommandText = commandText; }
        public OracleCommand(string commandText, OracleConnection connection) { CommandText = commandText; conn = connection; }
        public OracleCommand(string commandText, OracleConnection connection, OracleTransaction tx) : this(commandText, connection) { tran = tx; }
        public override string CommandText { get; set; }
        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OracleConnection Connection { get => conn; set => conn = value; }
        protected override DbConnection DbConnection { get => conn; set => conn = (OracleConnection)value; }
        public new OracleParameterCollection Parameters => parameters;
        protected override DbParameterCollection DbParameterCollection => parameters;
        protected override DbTransaction DbTransaction { get => tran; set => tran = (OracleTransaction)value; }
        public override void Cancel() => inner.Cancel();
        /// <summary>
        /// Prepare does nothing in this stub, and each execution sends the text to MariaDB as it
        /// is; the real OracleCommand prepares the statement on the server here.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => new OracleParameter();

        // Copies the command over to MySqlConnector, turning ":name" markers (outside quotes) into "@name".
        private MySqlCommand Bind()
        {
            var sb = new StringBuilder();
            string text = CommandText ?? "";
            char quote = '\0';
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quote != '\0') { if (ch == quote) quote = '\0'; }
                else if (ch == '\'' || ch == '"') quote = ch;
                else if (ch == ':' && i + 1 < text.Length && (char.IsLetter(text[i + 1]) || text[i + 1] == '_')) ch = '@';
                sb.Append(ch);
            }
            inner.CommandText = CommandType == CommandType.StoredProcedure ? text : sb.ToString();
            inner.CommandType = CommandType;
            inner.Connection = conn?.Inner;
            inner.Transaction = tran?.Inner;
            inner.Parameters.Clear();
            foreach (OracleParameter p in parameters)
                inner.Parameters.Add(new MySqlParameter("@" + p.ParameterName.TrimStart(':', '@'), p.Value ?? DBNull.Value) { Direction = p.Direction });
            return inner;
        }
        public override int ExecuteNonQuery() => Bind().ExecuteNonQuery();
        public override object ExecuteScalar() => Bind().ExecuteScalar();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Bind().ExecuteReader(behavior);
    }

    public sealed class OracleParameter : DbParameter
    {
        public OracleParameter() { }
        public OracleParameter(string name, object value) { ParameterName = name; Value = value; }
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; } = "";
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }

    public sealed class OracleParameterCollection : DbParameterCollection
    {
        private readonly List<OracleParameter> list = new List<OracleParameter>();
        public OracleParameter Add(string name, object value) { var p = new OracleParameter(name, value); list.Add(p); return p; }
        public override int Add(object value) { list.Add((OracleParameter)value); return list.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() => list.Clear();
        public override bool Contains(object value) => list.Contains(value as OracleParameter);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)list).CopyTo(array, index);
        public override int Count => list.Count;
        public override IEnumerator GetEnumerator() => list.GetEnumerator();
        protected override DbParameter GetParameter(int index) => list[index];
        protected override DbParameter GetParameter(string parameterName) => list[IndexOf(parameterName)];
        public override int IndexOf(object value) => list.IndexOf(value as OracleParameter);
        public override int IndexOf(string parameterName) => list.FindIndex(p => p.ParameterName.TrimStart(':', '@') == parameterName.TrimStart(':', '@'));
        public override void Insert(int index, object value) => list.Insert(index, (OracleParameter)value);
        public override void Remove(object value) => list.Remove(value as OracleParameter);
        public override void RemoveAt(int index) => list.RemoveAt(index);
        public override void RemoveAt(string parameterName) => list.RemoveAt(IndexOf(parameterName));
        protected override void SetParameter(int index, DbParameter value) => list[index] = (OracleParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => list[IndexOf(parameterName)] = (OracleParameter)value;
        public override object SyncRoot => ((ICollection)list).SyncRoot;
    }

    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter() { }
        public OracleDataAdapter(OracleCommand selectCommand) { SelectCommand = selectCommand; }
        public OracleDataAdapter(string selectCommandText, OracleConnection connection) { SelectCommand = new OracleCommand(selectCommandText, connection); }
        public new OracleCommand SelectCommand { get => (OracleCommand)base.SelectCommand; set => base.SelectCommand = value; }
    }
}
