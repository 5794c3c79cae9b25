// Stands in for Microsoft SQL Server: RPC requests (sp_executesql, sp_prepare/sp_prepexec/sp_execute/sp_unprepare
// and stored procedures called by name).
//
// Stored procedures, for the schema writers: write them as MariaDB procedures in the part's schema.
// - A call of "dbo.X" or "[X]" runs CALL X(...); the caller's parameters are matched by name to the procedure's,
//   without the '@' and case-insensitively; a procedure parameter may also carry a "p_" prefix (@sysid -> sysid or
//   p_sysid). Procedure parameters the caller leaves out get NULL (write T-SQL defaults as IFNULL in the body);
//   a caller parameter the procedure lacks is an error (8145), as on SQL Server.
// - OUTPUT parameters are OUT (or INOUT) parameters; their values go back to the caller.
// - The return value (ParameterDirection.ReturnValue) is 0, unless the procedure has an OUT parameter named
//   RETURN_VALUE: then it is that parameter's value (0 when left NULL).
// - Every SELECT left open in the body is a result set, in order (DataSet tables 0, 1, ...).
// - RAISERROR becomes SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '...': the caller gets a SqlException (50000).
using MySqlConnector;

namespace SqlServer
{
    public record Param(string Name, byte Flags, TdsType Type, object Value)
    {
        public bool Output => (Flags & 1) != 0;
    }

    public partial class Session
    {
        readonly Dictionary<int, string> prepared = new();
        readonly Dictionary<string, List<(string Name, string Mode)>> procs = new(StringComparer.OrdinalIgnoreCase);

        void Rpc(TdsReader r)
        {
            while (r.More)
            {
                int nameLen = r.U16(), procId = 0;
                string name = "";
                if (nameLen == 0xFFFF) procId = r.U16(); else name = r.Ucs2(nameLen);
                r.U16(); // option flags
                var ps = new List<Param>();
                while (r.More && r.B[r.Pos] < 0xFE)
                {
                    string pn = r.BVarChar();
                    byte flags = r.U8();
                    var t = TdsType.Read(r);
                    ps.Add(new Param(pn, flags, t, t.ReadValue(r)));
                }
                if (r.More) r.U8(); // batch separator
                Call(procId, name.ToLowerInvariant().Replace("[", "").Replace("]", ""), ps);
                if (r.More) w.Done(0xFE, 1, 0, 0);
            }
        }

        void Call(int procId, string name, List<Param> ps)
        {
            if (name.StartsWith("sys.") || name.StartsWith("dbo.sp_")) name = name[(name.IndexOf('.') + 1)..];
            switch (procId != 0 ? procId : name switch { "sp_executesql" => 10, "sp_prepare" => 11, "sp_execute" => 12, "sp_prepexec" => 13, "sp_unprepare" => 15, _ => 0 })
            {
                case 10: Sql((string)ps[0].Value, ps.Skip(2).ToList(), null); break;
                case 11: Prepare(ps[0], (string)ps[2].Value); break;
                case 12: Sql(prepared[Convert.ToInt32(ps[0].Value)], ps.Skip(1).ToList(), null); break;
                case 13: Sql((string)ps[2].Value, ps.Skip(3).ToList(), ps[0]); break;
                case 15: prepared.Remove(Convert.ToInt32(ps[0].Value)); break;
                case 0: Procedure(name, ps); break;
                default: throw new SqlError(2812, $"Could not find stored procedure '{procId}'.");
            }
        }

        int Prepare(Param handle, string stmt)
        {
            int h = prepared.Count == 0 ? 1 : prepared.Keys.Max() + 1;
            prepared[h] = stmt;
            if (handle != null) ReturnValue(0, handle, h);
            return h;
        }

        /// <summary>Parameterised T-SQL: inputs are bound, OUTPUT parameters live in MariaDB user variables.</summary>
        void Sql(string stmt, List<Param> ps, Param prepHandle)
        {
            if (prepHandle != null) Prepare(null, stmt);
            var strings = ps.Where(p => p.Type.IsChar).Select(p => p.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);
            string sql = TSql.Translate(stmt, strings, ref noCount);
            var mps = new List<MySqlParameter>();
            string pre = "";
            for (int i = 0; i < ps.Count; i++)
            {
                if (ps[i].Output) { pre += $"SET {ps[i].Name} = @__in{i}; "; mps.Add(new MySqlParameter("@__in" + i, ps[i].Value)); }
                else mps.Add(new MySqlParameter(ps[i].Name, ps[i].Value));
            }
            rollbackSeen = sql.Contains("ROLLBACK", StringComparison.OrdinalIgnoreCase);
            long n = Execute(pre + sql, mps, 0xFF);
            if (n >= 0 && !noCount) w.Done(0xFF, 0x11, 0xC3, n);
            if (prepHandle != null) ReturnValue(0, prepHandle, prepared.Keys.Max());
            Outputs(ps.Where(p => p.Output).Select(p => (p, p.Name)).ToList(), null);
        }

        void Procedure(string name, List<Param> ps)
        {
            name = name[(name.LastIndexOf('.') + 1)..];
            var pars = ProcedureParameters(name) ?? throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
            static string Key(string n) => n.TrimStart('@').ToLowerInvariant();
            var args = new List<string>();
            var mps = new List<MySqlParameter>();
            var outs = new List<(Param, string)>();
            var used = new HashSet<Param>();
            string pre = "", ret = null;
            for (int i = 0; i < pars.Count; i++)
            {
                var (pn, mode) = pars[i];
                string key = Key(pn);
                if (mode != "IN" && key == "return_value") { ret = "@__ret"; args.Add(ret); pre += "SET @__ret = NULL; "; continue; }
                var cp = ps.FirstOrDefault(c => Key(c.Name) == key || "p_" + Key(c.Name) == key);
                if (cp != null) used.Add(cp);
                mps.Add(new MySqlParameter("@__p" + i, cp?.Value ?? DBNull.Value));
                if (mode == "IN") { args.Add("@__p" + i); continue; }
                args.Add("@__o" + i);
                pre += $"SET @__o{i} = @__p{i}; ";
                if (cp != null && cp.Output) outs.Add((cp, "@__o" + i));
            }
            var unknown = ps.FirstOrDefault(p => !used.Contains(p));
            if (unknown != null) throw new SqlError(8145, $"{unknown.Name} is not a parameter for procedure {name}.");
            long n = Execute($"{pre}CALL `{name}`({string.Join(", ", args)})", mps, 0xFF);
            if (n >= 0 && !noCount) w.Done(0xFF, 0x11, 0xC3, n);
            Outputs(outs, ret);
        }

        /// <summary>Sends RETURNSTATUS and one RETURNVALUE per output parameter, read back from their variables.</summary>
        void Outputs(List<(Param P, string Var)> outs, string ret)
        {
            var vars = outs.Select(o => o.Var).Append(ret ?? "0").ToList();
            object[] vals = new object[vars.Count];
            if (vars.Count > 1 || ret != null)
                using (var cmd = new MySqlCommand("SELECT " + string.Join(", ", vars), db))
                using (var rd = cmd.ExecuteReader())
                    if (rd.Read()) rd.GetValues(vals);
            w.U8(0x79); w.I32(vals[^1] is null or DBNull ? 0 : Convert.ToInt32(vals[^1]));
            for (int i = 0; i < outs.Count; i++) ReturnValue(i, outs[i].P, vals[i]);
        }

        void ReturnValue(int ordinal, Param p, object value)
        {
            var t = p.Type.ForOutput();
            if (t.Id is 0x6A or 0x6C && t.Prec == 0) t.Prec = 38;
            w.U8(0xAC); w.U16(ordinal); w.BVarChar(p.Name); w.U8(1); w.I32(0); w.U16(1);
            t.WriteInfo(w);
            t.WriteValue(w, value);
        }

        /// <summary>The procedure's parameters in order (name, IN/OUT/INOUT); null when there is no such procedure.</summary>
        List<(string, string)> ProcedureParameters(string name)
        {
            if (procs.TryGetValue(name, out var list)) return list;
            using var cmd = new MySqlCommand(@"SELECT r.ROUTINE_NAME, p.PARAMETER_NAME, p.PARAMETER_MODE FROM information_schema.ROUTINES r
                LEFT JOIN information_schema.PARAMETERS p ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.ROUTINE_NAME
                  AND p.ROUTINE_TYPE = 'PROCEDURE' AND p.ORDINAL_POSITION > 0
                WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_NAME = @n AND r.ROUTINE_TYPE = 'PROCEDURE' ORDER BY p.ORDINAL_POSITION", db);
            cmd.Parameters.AddWithValue("@n", name);
            using var rd = cmd.ExecuteReader();
            while (rd.Read())
            {
                list ??= new();
                if (!rd.IsDBNull(1)) list.Add((rd.GetString(1), rd.GetString(2)));
            }
            if (list != null) procs[name] = list;
            return list;
        }
    }
}
