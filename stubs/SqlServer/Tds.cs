// Stands in for Microsoft SQL Server: TDS packets, tokens and the wire form of the column/parameter types.
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServer
{
    /// <summary>A client message: packet type, status of its first packet and the joined payload.</summary>
    public record Message(byte Type, byte Status, byte[] Data);

    /// <summary>Reads little-endian TDS values from a message payload.</summary>
    public class TdsReader
    {
        public readonly byte[] B;
        public int Pos;
        public TdsReader(byte[] b, int pos = 0) { B = b; Pos = pos; }
        public bool More => Pos < B.Length;
        public byte U8() => B[Pos++];
        public ushort U16() { var v = BitConverter.ToUInt16(B, Pos); Pos += 2; return v; }
        public int I32() { var v = BitConverter.ToInt32(B, Pos); Pos += 4; return v; }
        public long I64() { var v = BitConverter.ToInt64(B, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var v = B.AsSpan(Pos, n).ToArray(); Pos += n; return v; }
        public string Ucs2(int chars) { var s = Encoding.Unicode.GetString(B, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() => Ucs2(U8());
        public string UsVarChar() => Ucs2(U16());
        /// <summary>Skips ALL_HEADERS (TDS 7.2+) in front of batches, RPCs and transaction requests.</summary>
        public void SkipAllHeaders() { int len = BitConverter.ToInt32(B, Pos); if (len >= 4 && len <= B.Length - Pos) Pos += len; }
        /// <summary>PLP body: total length, then chunks up to a zero terminator; null when the total says NULL.</summary>
        public byte[] Plp()
        {
            ulong total = (ulong)I64();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int n; (n = I32()) > 0;) ms.Write(Bytes(n));
            return ms.ToArray();
        }
    }

    /// <summary>Buffers response tokens and sends them as type-4 packets of at most PacketSize bytes.</summary>
    public class TdsWriter
    {
        public const int PacketSize = 4096;
        readonly Stream net;
        readonly MemoryStream buf = new();
        byte packetId = 1;
        public TdsWriter(Stream s) { net = s; }
        public void U8(int v) => buf.WriteByte((byte)v);
        public void U16(int v) { U8(v); U8(v >> 8); }
        public void I32(int v) => buf.Write(BitConverter.GetBytes(v));
        public void I64(long v) => buf.Write(BitConverter.GetBytes(v));
        public void Raw(byte[] b) => buf.Write(b);
        public void Ucs2(string s) => buf.Write(Encoding.Unicode.GetBytes(s));
        public void BVarChar(string s) { s ??= ""; if (s.Length > 255) s = s[..255]; U8(s.Length); Ucs2(s); }
        public void UsVarChar(string s) { s ??= ""; U16(s.Length); Ucs2(s); }

        public void Done(byte token, int status, int curCmd, long rows) { U8(token); U16(status); U16(curCmd); I64(rows); }

        public void Error(int number, string msg, byte cls = 16, string proc = "")
        {
            var body = new TdsWriter(null);
            body.I32(number); body.U8(1); body.U8(cls); body.UsVarChar(msg); body.BVarChar("SqlServer"); body.BVarChar(proc); body.I32(1);
            Token(0xAA, body);
        }

        /// <summary>ENVCHANGE with B_VARCHAR values (database, packet size) or B_VARBYTE values (collation, transactions).</summary>
        public void EnvChange(int type, string now, string old)
        {
            var b = new TdsWriter(null); b.U8(type); b.BVarChar(now); b.BVarChar(old); Token(0xE3, b);
        }
        public void EnvChange(int type, byte[] now, byte[] old)
        {
            var b = new TdsWriter(null); b.U8(type); b.U8(now.Length); b.Raw(now); b.U8(old.Length); b.Raw(old); Token(0xE3, b);
        }

        /// <summary>A token with a USHORT length in front of its body.</summary>
        public void Token(byte token, TdsWriter body) { U8(token); U16((int)body.buf.Length); Raw(body.buf.ToArray()); }

        /// <summary>Sends whole packets; with last also the rest, marked end of message.</summary>
        public void Flush(bool last)
        {
            var data = buf.ToArray();
            int pos = 0, max = PacketSize - 8;
            while (true)
            {
                int n = Math.Min(max, data.Length - pos);
                bool eom = last && pos + n == data.Length;
                if (!eom && data.Length - pos <= max) break;
                // Bytes 4 and 5 give SPID 1 on every packet of every session, whereas SQL Server
                // puts each session's own SPID there.
                var head = new byte[] { 4, (byte)(eom ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 1, packetId++, 0 };
                net.Write(head); net.Write(data, pos, n);
                pos += n;
                if (eom) break;
            }
            buf.SetLength(0);
            buf.Write(data, pos, data.Length - pos);
            if (last) net.Flush();
        }
    }

    /// <summary>A TDS type: its id, length, precision and scale, as sent in TYPE_INFO.</summary>
    public class TdsType
    {
        public byte Id; public int Len; public byte Prec, Scale;
        public const int Plp = 0xFFFF;
        // The collation announced at login and put on every character type: Chinese_PRC_CI_AS (code page 936).
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        public static readonly Encoding Ansi = Encoding.GetEncoding(936);

        public TdsType(byte id, int len = 0, byte prec = 0, byte scale = 0) { Id = id; Len = len; Prec = prec; Scale = scale; }
        public bool IsChar => Id is 0xA7 or 0xAF or 0xE7 or 0xEF or 0x23 or 0x63;
        bool Unicode => Id is 0xE7 or 0xEF or 0x63;
        bool UShortLen => Id is 0xA7 or 0xAF or 0xE7 or 0xEF or 0xA5 or 0xAD;

        /// <summary>Reads TYPE_INFO as the client sends it in an RPC parameter.</summary>
        public static TdsType Read(TdsReader r)
        {
            var t = new TdsType(r.U8());
            switch (t.Id)
            {
                case 0x30: case 0x32: t.Len = 1; break;
                case 0x34: t.Len = 2; break;
                case 0x38: case 0x3A: case 0x3B: case 0x7A: t.Len = 4; break;
                case 0x7F: case 0x3C: case 0x3D: case 0x3E: t.Len = 8; break;
                case 0x1F: case 0x28: break;
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: t.Len = r.U8(); break;
                case 0x6A: case 0x6C: t.Len = r.U8(); t.Prec = r.U8(); t.Scale = r.U8(); break;
                case 0x29: case 0x2A: case 0x2B: t.Scale = r.U8(); break;
                case 0x23: case 0x63: t.Len = r.I32(); r.Bytes(5); break;
                case 0x22: t.Len = r.I32(); break;
                default:
                    if (!t.UShortLen) throw new NotSupportedException($"TDS type 0x{t.Id:X2} is not supported by this stand-in");
                    t.Len = r.U16();
                    if (t.IsChar) r.Bytes(5);
                    break;
            }
            return t;
        }

        /// <summary>Reads a value of this type; DBNull for NULL.</summary>
        public object ReadValue(TdsReader r)
        {
            byte[] b;
            switch (Id)
            {
                case 0x1F: return DBNull.Value;
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x3A: case 0x3B: case 0x7A: case 0x3C: case 0x3D: case 0x3E:
                    return Decode(r.Bytes(Len));
                case 0x23: case 0x63: case 0x22:
                    int n = r.I32();
                    return n < 0 ? DBNull.Value : Decode(r.Bytes(n));
            }
            if (UShortLen)
            {
                if (Len == Plp) b = r.Plp();
                else { int n = r.U16(); b = n == 0xFFFF ? null : r.Bytes(n); }
            }
            else { int n = r.U8(); b = n == 0 ? null : r.Bytes(n); }
            return b == null ? DBNull.Value : Decode(b);
        }

        object Decode(byte[] b)
        {
            switch (Id)
            {
                case 0x30: return b[0];
                case 0x32: case 0x68: return b[0] != 0;
                case 0x34: return BitConverter.ToInt16(b);
                case 0x38: return BitConverter.ToInt32(b);
                case 0x7F: return BitConverter.ToInt64(b);
                case 0x26: return b.Length switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => (object)BitConverter.ToInt64(b) };
                case 0x3B: return BitConverter.ToSingle(b);
                case 0x3E: return BitConverter.ToDouble(b);
                case 0x6D: return b.Length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
                case 0x7A: return BitConverter.ToInt32(b) / 10000m;
                case 0x3C: return (((long)BitConverter.ToInt32(b) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
                case 0x6E: return b.Length == 4 ? BitConverter.ToInt32(b) / 10000m : (((long)BitConverter.ToInt32(b) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
                case 0x3A: return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2));
                case 0x3D: return Datetime(b);
                case 0x6F: return b.Length == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2)) : Datetime(b);
                case 0x6A: case 0x6C:
                    var mag = new BigInteger(b.AsSpan(1), isUnsigned: true);
                    var d = (decimal)mag / Pow10(Scale);
                    return b[0] == 0 ? -d : d;
                case 0x24: return new Guid(b);
                case 0x28: return Date(b, 0);
                case 0x29: return TimeSpan.FromTicks(Time(b, b.Length));
                case 0x2A: return Date(b, b.Length - 3).AddTicks(Time(b, b.Length - 3));
                case 0x2B: return Date(b, b.Length - 5).AddTicks(Time(b, b.Length - 5)).AddMinutes(BitConverter.ToInt16(b, b.Length - 2));
                case 0xA5: case 0xAD: case 0x22: return b;
                default: return Unicode ? Encoding.Unicode.GetString(b) : Ansi.GetString(b);
            }
        }

        static DateTime Datetime(byte[] b) =>
            new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * 100000m / 3m));
        static DateTime Date(byte[] b, int at) => DateTime.MinValue.AddDays(b[at] | b[at + 1] << 8 | b[at + 2] << 16);
        long Time(byte[] b, int n)
        {
            long v = 0;
            for (int i = n - 1; i >= 0; i--) v = v << 8 | b[i];
            for (int s = Scale; s < 7; s++) v *= 10;
            return v;
        }
        static decimal Pow10(int n) { decimal p = 1; while (n-- > 0) p *= 10; return p; }

        /// <summary>The type a MariaDB result column is sent as (strings go as nvarchar, so any text survives).</summary>
        public static TdsType ForColumn(Type t, int size, int? prec, int? scale)
        {
            if (t == typeof(bool)) return new TdsType(0x68, 1);
            if (t == typeof(byte)) return new TdsType(0x26, 1);
            if (t == typeof(sbyte) || t == typeof(short)) return new TdsType(0x26, 2);
            if (t == typeof(ushort) || t == typeof(int)) return new TdsType(0x26, 4);
            if (t == typeof(uint) || t == typeof(long)) return new TdsType(0x26, 8);
            if (t == typeof(ulong)) return new TdsType(0x6A, 17, 20, 0);
            if (t == typeof(decimal))
            {
                int s = Math.Clamp(scale ?? 0, 0, 38), p = Math.Clamp(prec ?? 38, Math.Max(s, 1), 38);
                return new TdsType(0x6A, 17, (byte)p, (byte)s);
            }
            if (t == typeof(float)) return new TdsType(0x6D, 4);
            if (t == typeof(double)) return new TdsType(0x6D, 8);
            // MariaDB date and time columns go as the old datetime type, with its 1/300-second
            // steps, and a DateTimeOffset loses its offset. SQL Server would send date, datetime2
            // or datetimeoffset columns in their own types.
            if (t == typeof(DateTime) || t == typeof(DateTimeOffset)) return new TdsType(0x6F, 8);
            if (t == typeof(TimeSpan)) return new TdsType(0x29, 0, 0, 7);
            if (t == typeof(Guid)) return new TdsType(0x24, 16);
            if (t == typeof(byte[])) return new TdsType(0xA5, size > 0 && size <= 8000 ? size : Plp);
            return new TdsType(0xE7, size > 0 && size <= 4000 ? size * 2 : Plp);
        }

        /// <summary>The type an output parameter is returned as: the client's own, text types as their max kinds.</summary>
        public TdsType ForOutput() => Id switch
        {
            0x23 or 0x63 => new TdsType(0xE7, Plp),
            0x22 => new TdsType(0xA5, Plp),
            0x1F => new TdsType(0xE7, Plp),
            0x30 => new TdsType(0x26, 1), 0x34 => new TdsType(0x26, 2), 0x38 => new TdsType(0x26, 4), 0x7F => new TdsType(0x26, 8),
            0x32 => new TdsType(0x68, 1), 0x3B => new TdsType(0x6D, 4), 0x3E => new TdsType(0x6D, 8),
            0x7A => new TdsType(0x6E, 4), 0x3C => new TdsType(0x6E, 8), 0x3A => new TdsType(0x6F, 4), 0x3D => new TdsType(0x6F, 8),
            _ => this,
        };

        public void WriteInfo(TdsWriter w)
        {
            w.U8(Id);
            switch (Id)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: w.U8(Len); break;
                // The length byte is always 17, the widest decimal form, while SQL Server sizes it
                // as 5, 9, 13 or 17 bytes by the precision.
                case 0x6A: case 0x6C: w.U8(17); w.U8(Prec); w.U8(Scale); break;
                case 0x29: case 0x2A: case 0x2B: w.U8(Scale); break;
                case 0x28: break;
                default: w.U16(Len); if (IsChar) w.Raw(Collation); break;
            }
        }

        public void WriteValue(TdsWriter w, object v)
        {
            if (v is null or DBNull) { WriteNull(w); return; }
            var ci = CultureInfo.InvariantCulture;
            switch (Id)
            {
                case 0x26:
                    w.U8(Len);
                    if (Len == 1) w.U8(Convert.ToByte(v, ci)); else if (Len == 2) w.U16(Convert.ToInt16(v, ci));
                    else if (Len == 4) w.I32(Convert.ToInt32(v, ci)); else w.I64(Convert.ToInt64(v, ci));
                    return;
                case 0x68: w.U8(1); w.U8(Convert.ToBoolean(v is string s0 && s0.Length == 1 ? s0 != "0" : v, ci) ? 1 : 0); return;
                case 0x6D: w.U8(Len); w.Raw(Len == 4 ? BitConverter.GetBytes(Convert.ToSingle(v, ci)) : BitConverter.GetBytes(Convert.ToDouble(v, ci))); return;
                case 0x6E:
                    long m = (long)Math.Round(Convert.ToDecimal(v, ci) * 10000m);
                    w.U8(Len); if (Len == 4) w.I32((int)m); else { w.I32((int)(m >> 32)); w.I32((int)m); }
                    return;
                case 0x6F:
                    var dt = ToDateTime(v);
                    // The datetime type starts at 1753, so earlier values are sent as NULL. This
                    // includes MariaDB zero dates, which the connection turns into
                    // DateTime.MinValue.
                    if (dt.Year < 1753) { WriteNull(w); return; }
                    var day = dt.Date - new DateTime(1900, 1, 1);
                    w.U8(Len);
                    if (Len == 4) { w.U16(day.Days); w.U16((int)dt.TimeOfDay.TotalMinutes); }
                    else { w.I32(day.Days); w.I32((int)Math.Round(dt.TimeOfDay.Ticks * 3m / 100000m)); }
                    return;
                case 0x6A: case 0x6C:
                    var d = decimal.Round(Convert.ToDecimal(v, ci), Scale);
                    var bits = decimal.GetBits(d);
                    var mag = new BigInteger(new[] { bits[0], bits[1], bits[2], 0 }.SelectMany(BitConverter.GetBytes).ToArray(), isUnsigned: true);
                    mag *= BigInteger.Pow(10, Scale - d.Scale);
                    var mb = new byte[16]; mag.TryWriteBytes(mb, out _, isUnsigned: true);
                    w.U8(17); w.U8(d < 0 ? 0 : 1); w.Raw(mb);
                    return;
                case 0x24: w.U8(16); w.Raw((v is Guid g ? g : Guid.Parse(Text(v))).ToByteArray()); return;
                case 0x28: w.U8(3); WriteDate(w, ToDateTime(v)); return;
                case 0x29: case 0x2A: case 0x2B:
                    var t = v is TimeSpan ts ? ts : ToDateTime(v).TimeOfDay;
                    int n = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
                    long units = t.Ticks; for (int s = Scale; s < 7; s++) units /= 10;
                    w.U8(n + (Id == 0x29 ? 0 : 3) + (Id == 0x2B ? 2 : 0));
                    for (int i = 0; i < n; i++) w.U8((int)(units >> (8 * i)));
                    if (Id != 0x29) WriteDate(w, ToDateTime(v));
                    if (Id == 0x2B) w.U16(0);
                    return;
            }
            byte[] b = v is byte[] raw ? (IsChar ? (Unicode ? Encoding.Unicode.GetBytes(Encoding.UTF8.GetString(raw)) : raw) : raw)
                : IsChar ? (Unicode ? Encoding.Unicode : Ansi).GetBytes(Text(v)) : Encoding.UTF8.GetBytes(Text(v));
            if (Len == Plp) { w.I64(b.Length); if (b.Length > 0) { w.I32(b.Length); w.Raw(b); } w.I32(0); }
            else { if (b.Length > Len) b = b[..Len]; w.U16(b.Length); w.Raw(b); }
        }

        void WriteNull(TdsWriter w)
        {
            if (Id is 0x26 or 0x68 or 0x6D or 0x6E or 0x6F or 0x6A or 0x6C or 0x24 or 0x28 or 0x29 or 0x2A or 0x2B) w.U8(0);
            else if (Len == Plp) w.I64(-1);
            else w.U16(0xFFFF);
        }

        static void WriteDate(TdsWriter w, DateTime d) { int days = (d.Date - DateTime.MinValue).Days; w.U8(days); w.U8(days >> 8); w.U8(days >> 16); }
        static DateTime ToDateTime(object v) => v is DateTime d ? d : v is DateTimeOffset o ? o.DateTime : DateTime.Parse(Text(v), CultureInfo.InvariantCulture);
        static string Text(object v) => v is byte[] b ? Encoding.UTF8.GetString(b) : Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
