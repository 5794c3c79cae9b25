// Stands in for Microsoft SQL Server: one client session (pre-login, login, SQL batches, RPCs, transaction
// requests, attention), run on its own MariaDB connection.
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServer
{
    public partial class Session
    {
        readonly TcpClient client;
        readonly string maria;
        Stream net;
        TdsWriter w;
        MySqlConnection db;
        bool noCount, inTran, rollbackSeen;
        long tranId;
        volatile bool attention;
        volatile MySqlCommand running;
        readonly BlockingCollection<Message> inbox = new();

        public Session(TcpClient client, string maria) { this.client = client; this.maria = maria; }

        public void Run()
        {
            try
            {
                net = client.GetStream();
                w = new TdsWriter(net);
                new Thread(ReadLoop) { IsBackground = true }.Start();
                foreach (var m in inbox.GetConsumingEnumerable())
                {
                    if (m.Type == 6) { attention = false; w.Done(0xFD, 0x20, 0, 0); w.Flush(true); continue; }
                    if (!Handle(m)) break;
                }
            }
            catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
            finally { db?.Dispose(); client.Dispose(); }
        }

        // Reads messages while the worker runs; an attention cancels the running MariaDB command.
        void ReadLoop()
        {
            try
            {
                for (Message m; (m = ReadMessage()) != null;)
                {
                    if (m.Type == 6) { attention = true; try { running?.Cancel(); } catch (Exception e) { Console.Error.WriteLine("cancel: " + e.Message); } }
                    inbox.Add(m);
                }
            }
            catch { }
            finally { inbox.CompleteAdding(); }
        }

        Message ReadMessage()
        {
            var head = new byte[8];
            var data = new MemoryStream();
            byte type = 0, status = 0;
            for (bool first = true; ; first = false)
            {
                if (!ReadFull(head)) return null;
                var body = new byte[(head[2] << 8 | head[3]) - 8];
                if (!ReadFull(body)) return null;
                if (first) { type = head[0]; status = head[1]; }
                data.Write(body);
                if ((head[1] & 1) != 0) return new Message(type, status, data.ToArray());
            }
        }

        bool ReadFull(byte[] b)
        {
            for (int n = 0, r; n < b.Length; n += r)
                if ((r = net.Read(b, n, b.Length - n)) <= 0) return false;
            return true;
        }

        bool Handle(Message m)
        {
            if (m.Type == 0x12) { PreLogin(); return true; }
            if (m.Type == 0x10) return Login(m.Data);
            byte token = (byte)(m.Type == 3 ? 0xFE : 0xFD);
            int status = 0; long count = 0;
            rollbackSeen = false;
            try
            {
                if ((m.Status & 0x08) != 0) Reset();
                var r = new TdsReader(m.Data);
                r.SkipAllHeaders();
                switch (m.Type)
                {
                    case 1: (status, count) = Batch(r.Ucs2((r.B.Length - r.Pos) / 2)); break;
                    case 3: Rpc(r); break;
                    case 0x0E: Transaction(r); break;
                    default: throw new NotSupportedException($"TDS message type {m.Type} is not supported by this stand-in");
                }
            }
            catch (Exception e) when (e is not IOException)
            {
                Error(e);
                status = 2;
            }
            try { SyncTransaction(); } catch (MySqlException) { }
            w.Done(token, status, status == 0x10 ? 0xC3 : 0, count);
            w.Flush(true);
            return true;
        }

        void PreLogin()
        {
            // VERSION 11.0, ENCRYPTION = not supported, INSTOPT, THREADID (empty), MARS off
            byte[] opts = { 0, 1, 2, 3, 4 }, vals = { 6, 1, 1, 0, 1 };
            var b = new List<byte>();
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++) { b.AddRange(new[] { opts[i], (byte)(off >> 8), (byte)off, (byte)0, vals[i] }); off += vals[i]; }
            b.Add(0xFF);
            b.AddRange(new byte[] { 11, 0, 0x0B, 0xB8, 0, 0, 2, 0, 0 });
            w.Raw(b.ToArray());
            w.Flush(true);
        }

        bool Login(byte[] d)
        {
            string Field(int at) => Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2);
            // Only the database name is read from the LOGIN7 record. The user name, password and
            // other fields go unread, whereas SQL Server checks the login before accepting it.
            string database = Field(68);
            try
            {
                var csb = new MySqlConnectionStringBuilder(maria)
                {
                    Database = database, AllowUserVariables = true, ConvertZeroDateTime = true, Pooling = false,
                    DefaultCommandTimeout = 0, CharacterSet = "utf8mb4",
                };
                db = new MySqlConnection(csb.ConnectionString);
                db.Open();
                // Non-strict like SQL Server's conversions ('' into a number is 0).
                Exec("SET SESSION sql_mode = 'NO_ENGINE_SUBSTITUTION'");
            }
            catch (MySqlException e)
            {
                w.Error(4060, $"Cannot open database \"{database}\" requested by the login. The login failed. ({e.Message})", 11);
                w.Done(0xFD, 2, 0, 0);
                w.Flush(true);
                return false;
            }
            w.EnvChange(1, database, "master");
            w.EnvChange(7, TdsType.Collation, Array.Empty<byte>());
            // The new and the old packet size are both the fixed 4096, and the size the client
            // asks for in LOGIN7 is never read. SQL Server adopts the requested size.
            w.EnvChange(4, TdsWriter.PacketSize.ToString(), TdsWriter.PacketSize.ToString());
            var ack = new TdsWriter(null);
            ack.U8(1); ack.Raw(new byte[] { 0x74, 0, 0, 4 }); ack.BVarChar("SQL Server stand-in"); ack.Raw(new byte[] { 11, 0, 0x0B, 0xB8 });
            w.Token(0xAD, ack);
            w.Done(0xFD, 0, 0, 0);
            w.Flush(true);
            return true;
        }

        /// <summary>A pooled connection taken again: like sp_reset_connection, an open transaction is rolled back.</summary>
        void Reset()
        {
            // Reset rolls back the open transaction, clears NOCOUNT and the prepared statements,
            // and nothing more. MariaDB temporary tables made on this connection stay, whereas SQL
            // Server's connection reset drops temporary tables.
            w.EnvChange(18, Array.Empty<byte>(), Array.Empty<byte>());
            if (inTran) { Exec("ROLLBACK"); rollbackSeen = true; SyncTransaction(); }
            noCount = false;
            prepared.Clear();
        }

        (int, long) Batch(string text)
        {
            var sql = TSql.Translate(text, null, ref noCount);
            rollbackSeen = Regex.IsMatch(sql, @"\bROLLBACK\b", RegexOptions.IgnoreCase);
            long n = Execute(sql, null, 0xFD);
            return n >= 0 && !noCount ? (0x10, n) : (0, 0);
        }

        /// <summary>Runs MariaDB SQL, sending each result set with its DONE token; returns the rows changed (-1: none).</summary>
        long Execute(string sql, IEnumerable<MySqlParameter> ps, byte done)
        {
            if (string.IsNullOrWhiteSpace(sql)) return -1;
            using var cmd = new MySqlCommand(sql, db);
            if (ps != null) cmd.Parameters.AddRange(ps.ToArray());
            running = cmd;
            try
            {
                using var rd = cmd.ExecuteReader();
                do
                {
                    if (rd.FieldCount == 0) continue;
                    var cols = rd.GetColumnSchema();
                    var types = cols.Select(c => TdsType.ForColumn(c.DataType, c.ColumnSize ?? 0, c.NumericPrecision, c.NumericScale)).ToArray();
                    w.U8(0x81); w.U16(cols.Count);
                    for (int i = 0; i < cols.Count; i++) { w.I32(0); w.U16(1); types[i].WriteInfo(w); w.BVarChar(cols[i].ColumnName); }
                    long rows = 0;
                    while (!attention && rd.Read())
                    {
                        w.U8(0xD1);
                        for (int i = 0; i < types.Length; i++) types[i].WriteValue(w, rd.IsDBNull(i) ? null : rd.GetValue(i));
                        rows++;
                        w.Flush(false);
                    }
                    w.Done(done, noCount ? 1 : 0x11, 0xC1, rows);
                } while (rd.NextResult());
                return rd.RecordsAffected;
            }
            finally { running = null; }
        }

        object Scalar(string sql) { using var cmd = new MySqlCommand(sql, db); return cmd.ExecuteScalar(); }
        void Exec(string sql) { using var cmd = new MySqlCommand(sql, db); cmd.ExecuteNonQuery(); }

        /// <summary>Tells the client when MariaDB's transaction began or ended (ENVCHANGE with a descriptor).</summary>
        void SyncTransaction()
        {
            bool now = Convert.ToInt64(Scalar("SELECT @@in_transaction")) == 1;
            if (now && !inTran) w.EnvChange(8, BitConverter.GetBytes(++tranId), Array.Empty<byte>());
            else if (!now && inTran) w.EnvChange(rollbackSeen ? 10 : 9, Array.Empty<byte>(), BitConverter.GetBytes(tranId));
            inTran = now;
        }

        void Transaction(TdsReader r)
        {
            int type = r.U16();
            switch (type)
            {
                case 5: // begin, with an isolation level
                    int iso = r.U8();
                    if (iso is >= 1 and <= 5)
                        Exec("SET TRANSACTION ISOLATION LEVEL " + new[] { "", "READ UNCOMMITTED", "READ COMMITTED", "REPEATABLE READ", "SERIALIZABLE", "REPEATABLE READ" }[iso]);
                    Exec("START TRANSACTION");
                    break;
                case 7: case 8: // commit / rollback [to a save point], optionally beginning a new one
                    string name = r.Ucs2(r.U8() / 2); // the name's length is given in bytes here
                    int flags = r.More ? r.U8() : 0;
                    if (type == 8 && name != "" && inTran) { Exec($"ROLLBACK TO SAVEPOINT `{name}`"); break; }
                    Exec(type == 7 ? "COMMIT" : "ROLLBACK");
                    rollbackSeen = type == 8;
                    if ((flags & 1) != 0) { SyncTransaction(); Exec("START TRANSACTION"); }
                    break;
                case 9: Exec($"SAVEPOINT `{r.Ucs2(r.U8() / 2)}`"); break;
                default: throw new NotSupportedException("Distributed transactions are not supported by this stand-in");
            }
        }

        void Error(Exception e)
        {
            // Any MariaDB error number not in this table is reported as 50000. SQL Server uses
            // that number for user-raised errors rather than for engine failures.
            if (e is MySqlException me)
                w.Error(me.Number switch
                {
                    1062 => 2627, 1146 => 208, 1054 => 207, 1305 => 2812, 1064 => 102, 1213 => 1205, 1205 => 1222,
                    1451 or 1452 => 547, 1048 => 515, 1317 => 3617, _ => 50000,
                }, me.Message);
            else if (e is SqlError se) w.Error(se.Number, se.Message);
            else w.Error(50000, e.Message);
        }
    }

    /// <summary>An error reported with its SQL Server number.</summary>
    public class SqlError : Exception
    {
        public int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }
}
