// Stand-in for Microsoft SQL Server used to run the program on Linux.
// TDS (MS-TDS) framing, PRELOGIN/LOGIN7 handling, RPC parameter decoding and response tokens.
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>Reads and writes TDS messages (split into packets) on a stream.</summary>
sealed class TdsStream
{
    readonly Stream s;
    public int PacketSize = 4096;
    public TdsStream(Stream s) { this.s = s; }

    public (byte type, bool reset, byte[] data)? ReadMessage()
    {
        var ms = new MemoryStream();
        var hdr = new byte[8];
        byte type = 0; bool reset = false, first = true;
        while (true)
        {
            if (!ReadExact(hdr, 8)) return null;
            int len = (hdr[2] << 8) | hdr[3];
            if (len < 8) return null;
            var body = new byte[len - 8];
            if (!ReadExact(body, body.Length)) return null;
            if (first) { type = hdr[0]; reset = (hdr[1] & 0x08) != 0; first = false; }
            ms.Write(body);
            if ((hdr[1] & 0x01) != 0) return (type, reset, ms.ToArray());
        }
    }

    bool ReadExact(byte[] b, int n)
    {
        int o = 0;
        while (o < n) { int r = s.Read(b, o, n - o); if (r <= 0) return false; o += r; }
        return true;
    }

    public void WriteMessage(byte type, byte[] data)
    {
        int max = PacketSize - 8, off = 0; byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - off);
            bool last = off + n >= data.Length;
            var pkt = new byte[n + 8];
            pkt[0] = type; pkt[1] = (byte)(last ? 1 : 0);
            pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8); pkt[6] = id++;
            Buffer.BlockCopy(data, off, pkt, 8, n);
            s.Write(pkt); off += n;
        } while (off < data.Length);
        s.Flush();
    }

    // PRELOGIN answer: VERSION 12.0.2000, ENCRYPTION = not supported, INSTOPT ok, THREADID empty, MARS off.
    public static readonly byte[] PreloginReply =
    {
        0x00, 0, 26, 0, 6, 0x01, 0, 32, 0, 1, 0x02, 0, 33, 0, 1, 0x03, 0, 34, 0, 0, 0x04, 0, 34, 0, 1, 0xFF,
        12, 0, 0x07, 0xD0, 0, 0, 0x02, 0x00, 0x00
    };
}

/// <summary>LOGIN7 fields the stand-in needs.</summary>
sealed class Login7
{
    public string User = "", Password = "", Database = "";
    public static Login7 Parse(byte[] d)
    {
        int U16(int o) => d[o] | (d[o + 1] << 8);
        string Str(int o) { int ib = U16(o), cch = U16(o + 2); return cch == 0 ? "" : Encoding.Unicode.GetString(d, ib, cch * 2); }
        var l = new Login7 { User = Str(40), Database = Str(68) };
        int pib = U16(44), pcch = U16(46);
        var pw = new byte[pcch * 2];
        for (int i = 0; i < pw.Length; i++)
        {
            int b = d[pib + i] ^ 0xA5;
            pw[i] = (byte)(((b << 4) | (b >> 4)) & 0xFF);
        }
        l.Password = Encoding.Unicode.GetString(pw);
        return l;
    }
}

/// <summary>Little-endian reader over a message body.</summary>
sealed class BufReader
{
    readonly byte[] b; public int P;
    public BufReader(byte[] b, int p = 0) { this.b = b; P = p; }
    public bool More => P < b.Length;
    public byte U8() => b[P++];
    public ushort U16() { var v = BitConverter.ToUInt16(b, P); P += 2; return v; }
    public int I32() { var v = BitConverter.ToInt32(b, P); P += 4; return v; }
    public uint U32() { var v = BitConverter.ToUInt32(b, P); P += 4; return v; }
    public long I64() { var v = BitConverter.ToInt64(b, P); P += 8; return v; }
    public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(b, P, r, 0, n); P += n; return r; }
    public string Uni(int chars) { var s = Encoding.Unicode.GetString(b, P, chars * 2); P += chars * 2; return s; }

    static readonly DateTime Base1900 = new(1900, 1, 1);

    byte[] Plp()
    {
        ulong total = (ulong)I64();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true) { uint n = U32(); if (n == 0) break; ms.Write(b, P, (int)n); P += (int)n; }
        return ms.ToArray();
    }

    /// <summary>Reads TYPE_INFO and the value of an RPC parameter; returns a CLR value or null.</summary>
    public object TypedValue()
    {
        byte t = U8();
        switch (t)
        {
            case 0x1F: return null;
            case 0x30: return (long)U8();
            case 0x32: return U8() != 0;
            case 0x34: return (long)(short)U16();
            case 0x38: return (long)I32();
            case 0x7F: return I64();
            case 0x3B: { var v = BitConverter.ToSingle(b, P); P += 4; return (double)v; }
            case 0x3E: { var v = BitConverter.ToDouble(b, P); P += 8; return v; }
            case 0x3D: { int d = I32(); uint tk = U32(); return Base1900.AddDays(d).AddMilliseconds(tk * 10.0 / 3.0); }
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x24:
            {
                U8(); int len = U8();
                if (len == 0) return null;
                switch (t)
                {
                    case 0x26: return len == 1 ? U8() : len == 2 ? (short)U16() : len == 4 ? I32() : I64();
                    case 0x68: return U8() != 0;
                    case 0x6D: if (len == 4) { var f = BitConverter.ToSingle(b, P); P += 4; return (double)f; } else { var v = BitConverter.ToDouble(b, P); P += 8; return v; }
                    case 0x6F:
                        if (len == 4) { int d = U16(); int m = U16(); return Base1900.AddDays(d).AddMinutes(m); }
                        else { int d = I32(); uint tk = U32(); return Base1900.AddDays(d).AddMilliseconds(Math.Round(tk * 10.0 / 3.0)); }
                    default: return new Guid(Bytes(16));
                }
            }
            case 0x6A: case 0x6C:
            {
                // Decimal and numeric parameters become double, so digits beyond double precision
                // are lost. SQL Server keeps the exact value.
                U8(); U8(); int scale = U8(); int len = U8();
                if (len == 0) return null;
                int sign = U8();
                var mag = new BigInteger(Bytes(len - 1), isUnsigned: true);
                double v = (double)mag / Math.Pow(10, scale);
                return sign == 1 ? v : -v;
            }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
            {
                int max = U16();
                bool text = t != 0xA5 && t != 0xAD, uni = t == 0xE7 || t == 0xEF;
                // The collation bytes are skipped, and non-Unicode text is decoded as Latin-1
                // whatever the collation says. SQL Server uses the collation's code page.
                if (text) P += 5;
                byte[] data;
                if (max == 0xFFFF) data = Plp();
                else { int len = U16(); data = len == 0xFFFF ? null : Bytes(len); }
                if (data == null) return null;
                if (!text) return data;
                return uni ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
            }
            // Any type byte not listed above is rejected with error 8016, although SQL Server
            // accepts further parameter types.
            default: throw new SqlErr(8016, $"The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Type 0x{t:X2} is not supported by this stand-in.");
        }
    }
}

enum Kind { Int4, Int8, Bit, Float, DateTime, NVarChar, NVarMax, VarBinary, VarBinMax }

sealed class ColInfo
{
    public string Name = ""; public Kind K;
    public static readonly DateTime Base1900 = new(1900, 1, 1);

    static double? Num(object v) => v is string s ? (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : null)
        : v is byte[] ? null : Convert.ToDouble(v, CultureInfo.InvariantCulture);

    /// <summary>Converts a SQLite value to the CLR value for this column type, or null when it can't be.</summary>
    public object Conv(object v)
    {
        if (v == null || v is DBNull) return null;
        try
        {
            switch (K)
            {
                case Kind.Int4: case Kind.Int8:
                    if (v is long) return v;
                    if (v is string s && long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return l;
                    return Num(v) is double d ? (long)d : null;
                case Kind.Bit:
                    if (v is string b) return b == "1" || b.Equals("true", StringComparison.OrdinalIgnoreCase);
                    return Num(v) is double x ? x != 0 : null;
                case Kind.Float: return Num(v);
                case Kind.DateTime:
                    return v is string t && DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var dt) ? dt : null;
                case Kind.NVarChar: case Kind.NVarMax:
                    return v is byte[] bb ? Convert.ToHexString(bb) : Convert.ToString(v, CultureInfo.InvariantCulture);
                default:
                    return v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
            }
        }
        catch { return null; }
    }
}

/// <summary>Builds the token stream of one response message.</summary>
sealed class TokenWriter
{
    public readonly MemoryStream Ms = new();
    readonly BinaryWriter w;
    public bool HasError;
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    public TokenWriter() { w = new BinaryWriter(Ms); }

    void BVarchar(string s) { s ??= ""; w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

    public void EnvChange(byte type, string nv, string ov)
    {
        w.Write((byte)0xE3); w.Write((ushort)(3 + 2 * (nv.Length + ov.Length))); w.Write(type);
        BVarchar(nv); BVarchar(ov);
    }

    public void EnvCollation()
    {
        w.Write((byte)0xE3); w.Write((ushort)8); w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
    }

    public void LoginAck()
    {
        const string prog = "Microsoft SQL Server";
        w.Write((byte)0xAD); w.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4)); w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0, 0, 4 }); BVarchar(prog); w.Write(new byte[] { 12, 0, 0x07, 0xD0 });
    }

    public void Error(int number, string msg, byte cls = 16, byte state = 1)
    {
        HasError = true;
        const string server = "localhost";
        if (msg.Length > 4000) msg = msg[..4000];
        w.Write((byte)0xAA); w.Write((ushort)(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + server.Length * 2 + 1 + 4));
        w.Write(number); w.Write(state); w.Write(cls);
        w.Write((ushort)msg.Length); w.Write(Encoding.Unicode.GetBytes(msg));
        // The server name is always localhost, the procedure name is always empty and the line
        // number is always 1. SQL Server reports its own name and the failing line.
        BVarchar(server); BVarchar(""); w.Write(1);
    }

    public void Done(byte token, int status, int curcmd, long count)
    {
        // A negative count is sent as 0.
        w.Write(token); w.Write((ushort)status); w.Write((ushort)curcmd); w.Write(count < 0 ? 0L : count);
    }

    public void ReturnStatus(int v) { w.Write((byte)0x79); w.Write(v); }

    public void ColMetadata(ColInfo[] cols)
    {
        w.Write((byte)0x81); w.Write((ushort)cols.Length);
        foreach (var c in cols)
        {
            // Every column is sent with user type 0 and the same flags, whatever nullability or
            // identity the real column has.
            w.Write(0u); w.Write((ushort)0x0009);
            switch (c.K)
            {
                case Kind.Int4: w.Write((byte)0x26); w.Write((byte)4); break;
                case Kind.Int8: w.Write((byte)0x26); w.Write((byte)8); break;
                case Kind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case Kind.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                case Kind.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                case Kind.NVarChar: w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(Collation); break;
                case Kind.NVarMax: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
                case Kind.VarBinary: w.Write((byte)0xA5); w.Write((ushort)8000); break;
                case Kind.VarBinMax: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
            }
            BVarchar(c.Name.Length > 128 ? c.Name[..128] : c.Name);
        }
    }

    /// <summary>Writes a ROW token; values must already be converted with ColInfo.Conv.</summary>
    public void Row(ColInfo[] cols, object[] vals)
    {
        w.Write((byte)0xD1);
        for (int i = 0; i < cols.Length; i++)
        {
            var v = vals[i];
            switch (cols[i].K)
            {
                case Kind.Int4: if (v == null) w.Write((byte)0); else { w.Write((byte)4); w.Write((int)(long)v); } break;
                case Kind.Int8: if (v == null) w.Write((byte)0); else { w.Write((byte)8); w.Write((long)v); } break;
                case Kind.Bit: if (v == null) w.Write((byte)0); else { w.Write((byte)1); w.Write((byte)((bool)v ? 1 : 0)); } break;
                case Kind.Float: if (v == null) w.Write((byte)0); else { w.Write((byte)8); w.Write((double)v); } break;
                case Kind.DateTime:
                    if (v == null) { w.Write((byte)0); break; }
                    var d = (DateTime)v;
                    // Earlier dates are clamped to Base1900. SQL Server's datetime also holds
                    // earlier dates, encoded as negative day counts.
                    if (d < ColInfo.Base1900) d = ColInfo.Base1900;
                    int days = (d.Date - ColInfo.Base1900).Days;
                    long ticks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                    if (ticks >= 25920000) { days++; ticks = 0; }
                    w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
                    break;
                case Kind.NVarChar: case Kind.VarBinary:
                    if (v == null) { w.Write((ushort)0xFFFF); break; }
                    var b = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                    w.Write((ushort)b.Length); w.Write(b);
                    break;
                default:
                    if (v == null) { w.Write(ulong.MaxValue); break; }
                    var pb = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                    w.Write((ulong)pb.Length);
                    if (pb.Length > 0) { w.Write((uint)pb.Length); w.Write(pb); }
                    w.Write(0u);
                    break;
            }
        }
    }
}

/// <summary>An error to report to the client as an ERROR token.</summary>
sealed class SqlErr : Exception
{
    public readonly int Number;
    public SqlErr(int number, string msg) : base(msg) { Number = number; }
}
