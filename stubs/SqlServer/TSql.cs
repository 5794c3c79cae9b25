// Stands in for Microsoft SQL Server: turns the T-SQL the callers send into MariaDB SQL. Covered: [names] and
// "names", dbo. prefixes, BEGIN/COMMIT/ROLLBACK TRAN[SACTION], IF(@@TRANCOUNT>0) BEGIN ... END, SET NOCOUNT and the
// other session SET options, ISNULL, GETDATE(), LEN, NEWID(), CHARINDEX, @@IDENTITY, SCOPE_IDENTITY(), IDENT_CURRENT(),
// @@TRANCOUNT, @@ROWCOUNT, CONVERT/CAST (with date styles), TOP n, string '+', ", *" after other columns, leading ';',
// and the QUOTENAME(SCHEMA_NAME(schema_id)) ... sys.tables ... OBJECT_ID() table-name look-up.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    public static class TSql
    {
        enum K { Ws, Str, Id, Word, Var, Sys, Num, Op, Hole }
        record T(K Kind, string S)
        {
            public bool Is(string s) => (Kind == K.Word || Kind == K.Op) && string.Equals(S, s, StringComparison.OrdinalIgnoreCase);
        }

        static readonly Regex SetOption = new(@"\bSET\s+(NOCOUNT|ANSI_\w+|QUOTED_IDENTIFIER|ARITHABORT|XACT_ABORT|CONCAT_NULL_YIELDS_NULL|NUMERIC_ROUNDABORT|DATEFORMAT|DATEFIRST|LANGUAGE|FMTONLY|NO_BROWSETABLE|TEXTSIZE|IMPLICIT_TRANSACTIONS|DEADLOCK_PRIORITY|LOCK_TIMEOUT|ROWCOUNT)\s+(\w+)\s*;?", RegexOptions.IgnoreCase);
        static readonly Regex IfTranCount = new(@"\bIF\s*\(?\s*@@TRANCOUNT\s*>\s*0\s*\)?\s*BEGIN\s+(.*?)\s+END\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex Tran = new(@"\b(BEGIN|COMMIT|ROLLBACK)\s+TRAN(SACTION)?\b", RegexOptions.IgnoreCase);
        static readonly Dictionary<string, string> Styles = new()
        {
            ["101"] = "%m/%d/%Y", ["1"] = "%m/%d/%y", ["102"] = "%Y.%m.%d", ["103"] = "%d/%m/%Y", ["104"] = "%d.%m.%Y", ["105"] = "%d-%m-%Y",
            ["106"] = "%d %b %Y", ["108"] = "%H:%i:%s", ["110"] = "%m-%d-%Y", ["111"] = "%Y/%m/%d", ["112"] = "%Y%m%d",
            ["120"] = "%Y-%m-%d %H:%i:%s", ["20"] = "%Y-%m-%d %H:%i:%s", ["121"] = "%Y-%m-%d %H:%i:%s.%f", ["21"] = "%Y-%m-%d %H:%i:%s.%f", ["23"] = "%Y-%m-%d",
        };
        static readonly HashSet<string> StringFunctions = new(StringComparer.OrdinalIgnoreCase)
            { "CONCAT", "DATE_FORMAT", "LTRIM", "RTRIM", "TRIM", "LEFT", "RIGHT", "SUBSTRING", "REPLACE", "UPPER", "LOWER" };
        static readonly HashSet<string> NotAlias = new(StringComparer.OrdinalIgnoreCase)
            { "WHERE", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "JOIN", "ON", "GROUP", "ORDER", "UNION", "HAVING", "LIMIT" };

        /// <summary>The MariaDB form of a T-SQL batch; stringVars are parameters of character types (for '+').</summary>
        public static string Translate(string sql, ISet<string> stringVars, ref bool noCount)
        {
            bool nc = noCount;
            sql = SetOption.Replace(sql, m =>
            {
                if (m.Groups[1].Value.Equals("NOCOUNT", StringComparison.OrdinalIgnoreCase)) nc = m.Groups[2].Value.Equals("ON", StringComparison.OrdinalIgnoreCase);
                // Every matched SET option other than NOCOUNT is dropped without effect. So
                // XACT_ABORT, IMPLICIT_TRANSACTIONS, ROWCOUNT or LOCK_TIMEOUT change nothing,
                // unlike in SQL Server.
                return " ";
            });
            noCount = nc;
            // The IF test is removed and its body always kept, whereas SQL Server runs the body
            // only while a transaction is open.
            sql = IfTranCount.Replace(sql, "$1");
            // In MariaDB, START TRANSACTION commits any open transaction. A nested BEGIN TRAN
            // therefore ends the outer one instead of raising @@TRANCOUNT as SQL Server does.
            sql = Tran.Replace(sql, m => m.Groups[1].Value.Equals("BEGIN", StringComparison.OrdinalIgnoreCase) ? "START TRANSACTION" : m.Groups[1].Value);
            var t = Tokenize(sql);
            Names(t);
            Functions(t);
            Top(t);
            Star(t);
            Concat(t, stringVars ?? new HashSet<string>());
            var sb = new StringBuilder();
            bool empty = true; // drop ';' that end no statement
            foreach (var x in t)
            {
                if (x.Is(";")) { if (empty) continue; empty = true; }
                else if (x.Kind != K.Ws) empty = false;
                sb.Append(x.S);
            }
            return sb.ToString().Trim();
        }

        static List<T> Tokenize(string s)
        {
            var t = new List<T>();
            for (int i = 0; i < s.Length;)
            {
                char c = s[i];
                int j = i + 1;
                K k;
                if (char.IsWhiteSpace(c)) { while (j < s.Length && char.IsWhiteSpace(s[j])) j++; k = K.Ws; }
                else if ((c == '-' && j < s.Length && s[j] == '-') || (c == '/' && j < s.Length && s[j] == '*'))
                {
                    j = c == '-' ? s.IndexOf('\n', j) : s.IndexOf("*/", j + 1) + 1;
                    i = j <= 0 ? s.Length : j + 1;
                    t.Add(new T(K.Ws, "\n"));
                    continue;
                }
                else if (c == '\'' || (c is 'N' or 'n' && j < s.Length && s[j] == '\''))
                {
                    if (c != '\'') j++;
                    while (j < s.Length) { if (s[j] == '\'') { if (j + 1 < s.Length && s[j + 1] == '\'') j += 2; else { j++; break; } } else j++; }
                    t.Add(new T(K.Str, s[i..j].Replace("\\", "\\\\"))); // a backslash is a plain character in T-SQL
                    i = j;
                    continue;
                }
                else if (c is '[' or '"' or '`')
                {
                    char end = c == '[' ? ']' : c;
                    var name = new StringBuilder();
                    while (j < s.Length) { if (s[j] == end) { if (j + 1 < s.Length && s[j + 1] == end) { name.Append(end); j += 2; } else { j++; break; } } else name.Append(s[j++]); }
                    t.Add(new T(K.Id, "`" + name.ToString().Replace("`", "``") + "`"));
                    i = j;
                    continue;
                }
                else if (c == '@') { if (j < s.Length && s[j] == '@') j++; while (j < s.Length && Word(s[j])) j++; k = j > i + 1 && s[i + 1] == '@' ? K.Sys : K.Var; }
                else if (char.IsDigit(c) || (c == '.' && j < s.Length && char.IsDigit(s[j]))) { while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '.')) j++; k = K.Num; }
                else if (Word(c)) { while (j < s.Length && Word(s[j])) j++; k = K.Word; }
                else if (c == '{' && s.IndexOf('}', i) is int e and > 0) { j = e + 1; k = K.Hole; }
                else { if (j < s.Length && "<>!".Contains(c) && "=>".Contains(s[j])) j++; k = K.Op; }
                t.Add(new T(k, s[i..j]));
                i = j;
            }
            return t;
        }

        static bool Word(char c) => char.IsLetterOrDigit(c) || c is '_' or '$' or '#';

        static int Next(List<T> t, int i) { for (i++; i < t.Count && t[i].Kind == K.Ws; i++) ; return i; }
        static int Prev(List<T> t, int i) { for (i--; i >= 0 && t[i].Kind == K.Ws; i--) ; return i; }
        static bool At(List<T> t, int i, string s) => i >= 0 && i < t.Count && t[i].Is(s);

        /// <summary>Index of the ')' that closes the '(' at i.</summary>
        static int Close(List<T> t, int i)
        {
            for (int d = 0; i < t.Count; i++) { if (t[i].Is("(")) d++; else if (t[i].Is(")") && --d == 0) return i; }
            return t.Count - 1;
        }

        /// <summary>The arguments of the call whose '(' is at open, each a token list.</summary>
        static List<List<T>> Args(List<T> t, int open, int close)
        {
            var args = new List<List<T>> { new() };
            for (int i = open + 1, d = 0; i < close; i++)
            {
                if (t[i].Is("(")) d++; else if (t[i].Is(")")) d--;
                if (d == 0 && t[i].Is(",")) args.Add(new()); else args[^1].Add(t[i]);
            }
            return args;
        }

        static string Text(List<T> t) => string.Concat(t.Select(x => x.S)).Trim();

        /// <summary>Replaces t[from..to] with the template, its {n} holes filled with the given token lists.</summary>
        static void Splice(List<T> t, int from, int to, string template, params List<T>[] holes)
        {
            var r = new List<T>();
            foreach (var x in Tokenize(template))
                if (x.Kind == K.Hole) r.AddRange(holes[int.Parse(x.S[1..^1])]); else r.Add(x);
            t.RemoveRange(from, to - from + 1);
            t.InsertRange(from, r);
        }

        static void Names(List<T> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                var x = t[i];
                int n = Next(t, i);
                if ((x.Is("dbo") || x.S == "`dbo`") && At(t, n, ".")) { t.RemoveRange(i, n - i + 1); i--; continue; }
                // In the derived table, object_id holds the table name and schema_id holds the
                // text 'dbo', where SQL Server's sys.tables has integers in both.
                if (x.Is("sys") && At(t, n, ".") && n + 1 < t.Count && t[n + 1].Is("tables"))
                    Splice(t, i, n + 1, "(SELECT TABLE_NAME name, TABLE_NAME object_id, 'dbo' schema_id FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()) sys_tables");
                else if (x.Kind == K.Sys)
                {
                    // @@TRANCOUNT is mapped to @@in_transaction, which is only 0 or 1, while SQL
                    // Server's @@TRANCOUNT counts nested BEGIN TRAN.
                    string v = x.S.ToUpperInvariant();
                    if (v == "@@IDENTITY") t[i] = new T(K.Word, "LAST_INSERT_ID()");
                    else if (v == "@@TRANCOUNT") t[i] = new T(K.Sys, "@@in_transaction");
                    else if (v == "@@ROWCOUNT") t[i] = new T(K.Word, "ROW_COUNT()");
                }
            }
        }

        static void Functions(List<T> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Kind != K.Word) continue;
                int open = Next(t, i);
                if (!At(t, open, "(")) continue;
                int close = Close(t, open);
                var a = Args(t, open, close);
                switch (t[i].S.ToUpperInvariant())
                {
                    case "ISNULL": t[i] = new T(K.Word, "IFNULL"); break;
                    case "GETDATE": t[i] = new T(K.Word, "NOW"); break;
                    // CHAR_LENGTH counts trailing spaces, which SQL Server's LEN leaves out.
                    case "LEN": t[i] = new T(K.Word, "CHAR_LENGTH"); break;
                    case "NEWID": t[i] = new T(K.Word, "UUID"); break;
                    case "CHARINDEX": t[i] = new T(K.Word, "LOCATE"); break;
                    // IDENT_CURRENT's table argument is dropped. The result is this connection's
                    // last inserted id, not the named table's latest identity as in SQL Server.
                    case "SCOPE_IDENTITY": case "IDENT_CURRENT": Splice(t, i, close, "LAST_INSERT_ID()"); break;
                    // A ']' inside the name is not doubled here, as SQL Server's QUOTENAME does.
                    case "QUOTENAME": Splice(t, i, close, "CONCAT('[', {0}, ']')", a[0]); break;
                    case "SCHEMA_NAME": Splice(t, i, close, "{0}", a[0]); break;
                    // The result is the bare table name, not the integer object id SQL Server
                    // returns. Since sys_tables.object_id also holds names, comparisons between
                    // the two still match.
                    case "OBJECT_ID": Splice(t, i, close, "SUBSTRING_INDEX(REPLACE(REPLACE({0}, '[', ''), ']', ''), '.', -1)", a[0]); break;
                    case "CONVERT" when a.Count >= 2:
                        Splice(t, i, close, Convert(Text(a[0]), a.Count > 2 ? Text(a[2]) : null), a[1]);
                        break;
                    case "CAST" when a.Count == 1:
                        int asAt = a[0].FindLastIndex(x => x.Is("AS"));
                        if (asAt > 0) Splice(t, i, close, Convert(Text(a[0].Skip(asAt + 1).ToList()), null), a[0].Take(asAt).ToList());
                        break;
                }
            }
        }

        /// <summary>MariaDB form of CONVERT(type, {0}[, style]).</summary>
        static string Convert(string type, string style)
        {
            var m = Regex.Match(type, @"^(\w+)\s*(\(\s*(\w+)\s*(,\s*(\d+)\s*)?\))?$");
            string name = m.Groups[1].Value.ToLowerInvariant(), len = m.Groups[3].Value;
            bool text = name is "varchar" or "nvarchar" or "char" or "nchar";
            // Styles missing from the Styles table fall through to a plain CAST, so their format
            // is lost.
            if (text && style != null && Styles.TryGetValue(style, out var fmt))
                return len != "" && len != "max" ? $"LEFT(DATE_FORMAT({{0}}, '{fmt}'), {len})" : $"DATE_FORMAT({{0}}, '{fmt}')";
            if (name.Contains("date") && style != null && Styles.TryGetValue(style, out fmt)) return $"STR_TO_DATE({{0}}, '{fmt}')";
            return name switch
            {
                _ when text => len != "" && len != "max" ? $"CAST({{0}} AS CHAR({len}))" : "CAST({0} AS CHAR)",
                "int" or "bigint" or "smallint" or "tinyint" => "CAST({0} AS SIGNED)",
                "bit" => "(({0}) <> 0)",
                "decimal" or "numeric" => len != "" ? $"CAST({{0}} AS DECIMAL({len},{(m.Groups[5].Value == "" ? "0" : m.Groups[5].Value)}))" : "CAST({0} AS DECIMAL(18,0))",
                "money" => "CAST({0} AS DECIMAL(19,4))",
                "float" or "real" => "CAST({0} AS DOUBLE)",
                "date" => "CAST({0} AS DATE)",
                "datetime" or "smalldatetime" or "datetime2" => "CAST({0} AS DATETIME)",
                "uniqueidentifier" => "CAST({0} AS CHAR(36))",
                _ => "{0}",
            };
        }

        /// <summary>SELECT [DISTINCT] TOP n ... becomes SELECT ... LIMIT n (at the end of that statement).</summary>
        static void Top(List<T> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("TOP")) continue;
                int p = Prev(t, i);
                if (At(t, p, "DISTINCT")) p = Prev(t, p);
                if (!At(t, p, "SELECT")) continue;
                int n = Next(t, i), last = n;
                if (At(t, n, "(")) last = Close(t, n);
                string count = Text(t.GetRange(n, last - n + 1)).Trim('(', ')');
                t.RemoveRange(i, last - i + 1);
                int end = i, d = 0;
                for (; end < t.Count; end++)
                {
                    if (t[end].Is("(")) d++;
                    else if (t[end].Is(")") && --d < 0) break;
                    else if (d == 0 && t[end].Is(";")) break;
                }
                t.Insert(end, new T(K.Word, " LIMIT " + count));
            }
        }

        /// <summary>"a, *" : MariaDB wants the bare star qualified by the (first) table after FROM.</summary>
        static void Star(List<T> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("*") || !At(t, Prev(t, i), ",")) continue;
                int from = Next(t, i);
                if (!At(t, from, "FROM")) continue;
                int table = Next(t, from), alias = Next(t, table);
                if (At(t, alias, "AS")) alias = Next(t, alias);
                bool hasAlias = alias < t.Count && (t[alias].Kind == K.Id || (t[alias].Kind == K.Word && !NotAlias.Contains(t[alias].S)));
                t[i] = new T(K.Word, (hasAlias ? t[alias].S : t[table].S) + ".*");
            }
        }

        /// <summary>a + b + ... becomes CONCAT(a, b, ...) where an operand is a string literal or string function,
        /// or both sides are character parameters.</summary>
        static void Concat(List<T> t, ISet<string> stringVars)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("+")) continue;
                var (ls, le) = Operand(t, Prev(t, i), -1);
                var (rs, re) = Operand(t, Next(t, i), 1);
                if (ls < 0 || rs < 0) continue;
                bool l = Stringy(t, ls, le), r = Stringy(t, rs, re);
                bool lv = t[ls].Kind == K.Var && ls == le && stringVars.Contains(t[ls].S), rv = t[rs].Kind == K.Var && rs == re && stringVars.Contains(t[rs].S);
                // Any other '+' is left as it is, and MariaDB treats it as numeric addition even
                // between character columns, which SQL Server would concatenate.
                if (!(l || r || (lv && rv))) continue;
                var ops = new List<(int, int)> { (ls, le), (rs, re) };
                while (true) { int p = Prev(t, ops[0].Item1); if (!At(t, p, "+")) break; var o = Operand(t, Prev(t, p), -1); if (o.Item1 < 0) break; ops.Insert(0, o); }
                while (true) { int n = Next(t, ops[^1].Item2); if (!At(t, n, "+")) break; var o = Operand(t, Next(t, n), 1); if (o.Item1 < 0) break; ops.Add(o); }
                int start = ops[0].Item1, end = ops[^1].Item2;
                var parts = ops.Select(o => t.GetRange(o.Item1, o.Item2 - o.Item1 + 1)).ToArray();
                Splice(t, start, end, "CONCAT(" + string.Join(", ", parts.Select((_, k) => "{" + k + "}")) + ")", parts);
                i = start;
            }
        }

        /// <summary>The token span of the operand starting (dir 1) or ending (dir -1) at i; (-1, -1) when none.</summary>
        static (int, int) Operand(List<T> t, int i, int dir)
        {
            if (i < 0 || i >= t.Count) return (-1, -1);
            if (dir > 0)
            {
                if (t[i].Kind is K.Str or K.Num or K.Var or K.Sys) return (i, i);
                if (t[i].Is("(")) return (i, Close(t, i));
                if (t[i].Kind is K.Word or K.Id)
                {
                    int e = i;
                    while (At(t, e + 1, ".") && e + 2 < t.Count && t[e + 2].Kind is K.Word or K.Id) e += 2;
                    int n = Next(t, e);
                    return At(t, n, "(") && e == i ? (i, Close(t, n)) : (i, e);
                }
                return (-1, -1);
            }
            if (t[i].Kind is K.Str or K.Num or K.Var or K.Sys) return (i, i);
            if (t[i].Is(")"))
            {
                int s = i;
                for (int d = 0; s >= 0; s--) { if (t[s].Is(")")) d++; else if (t[s].Is("(") && --d == 0) break; }
                int f = Prev(t, s);
                return f >= 0 && t[f].Kind == K.Word && !t[f].Is("IN") ? (f, i) : (s, i);
            }
            if (t[i].Kind is K.Word or K.Id)
            {
                int s = i;
                while (At(t, s - 1, ".") && s - 2 >= 0 && t[s - 2].Kind is K.Word or K.Id) s -= 2;
                return (s, i);
            }
            return (-1, -1);
        }

        static bool Stringy(List<T> t, int s, int e) =>
            (s == e && t[s].Kind == K.Str) ||
            (t[s].Kind == K.Word && StringFunctions.Contains(t[s].S)) ||
            (t[s].Is("CAST") && t.Skip(s).Take(e - s + 1).Any(x => x.Is("CHAR")));
    }
}
