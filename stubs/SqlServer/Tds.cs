// Stands in for Microsoft SQL Server: TDS 7.4 framing, token writing and the data types
// (TYPE_INFO and values) that Mono's System.Data.SqlClient sends and reads.
using System.Buffers.Binary;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>A TDS type: the type byte plus what its TYPE_INFO carries.</summary>
sealed class TypeInfo
{
    public byte Type; public int MaxLen; public byte Prec, Scale; public byte[] Collation;

    public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    public static Encoding Ansi => Encoding.GetEncoding(1252);

    public bool IsPlp => (MaxLen == 0xFFFF && Type is 0xA7 or 0xAF or 0xE7 or 0xEF or 0xA5 or 0xAD) || Type == 0xF1;
    public bool IsUsLen => Type is 0xA7 or 0xAF or 0xE7 or 0xEF or 0xA5 or 0xAD;
    public bool HasCollation => Type is 0xA7 or 0xAF or 0xE7 or 0xEF or 0x23 or 0x63;

    public static int FixedLen(byte t) => t switch
    {
        0x1F => 0, 0x30 or 0x32 => 1, 0x34 => 2, 0x38 or 0x3A or 0x3B or 0x7A => 4, 0x3C or 0x3D or 0x3E or 0x7F => 8, _ => -1
    };

    public static TypeInfo Int(int len) => new TypeInfo { Type = 0x26, MaxLen = len };
    public static TypeInfo Float() => new TypeInfo { Type = 0x6D, MaxLen = 8 };
    public static TypeInfo Bit() => new TypeInfo { Type = 0x68, MaxLen = 1 };
    public static TypeInfo DateTime() => new TypeInfo { Type = 0x6F, MaxLen = 8 };
    public static TypeInfo Decimal(int p, int s) => new TypeInfo { Type = 0x6A, MaxLen = DecLen(p), Prec = (byte)p, Scale = (byte)s };
    public static TypeInfo NVarChar(bool max) => new TypeInfo { Type = 0xE7, MaxLen = max ? 0xFFFF : 8000, Collation = DefaultCollation };
    public static TypeInfo VarBinary(bool max) => new TypeInfo { Type = 0xA5, MaxLen = max ? 0xFFFF : 8000 };
    public static int DecLen(int p) => p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17;

    public static TypeInfo Read(PayloadReader r)
    {
        var t = new TypeInfo { Type = r.U8() };
        if (FixedLen(t.Type) >= 0) { t.MaxLen = FixedLen(t.Type); return t; }
        // Types not listed here, such as sql_variant or table-valued parameters, throw in this
        // stub. SQL Server accepts them as RPC parameters.
        switch (t.Type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: t.MaxLen = r.U8(); break;
            case 0x6A: case 0x6C: t.MaxLen = r.U8(); t.Prec = r.U8(); t.Scale = r.U8(); break;
            case 0x28: break;
            case 0x29: case 0x2A: case 0x2B: t.Scale = r.U8(); break;
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: t.MaxLen = r.U16(); t.Collation = r.Bytes(5); break;
            case 0xA5: case 0xAD: t.MaxLen = r.U16(); break;
            case 0x23: case 0x63: t.MaxLen = r.I32(); t.Collation = r.Bytes(5); break;
            case 0x22: t.MaxLen = r.I32(); break;
            case 0xF1: if (r.U8() != 0) { r.BVarChar(); r.BVarChar(); r.USVarChar(); } break;
            default: throw new NotSupportedException($"TDS type 0x{t.Type:X2} is not supported by this stand-in");
        }
        return t;
    }

    public void Write(TdsOut o)
    {
        o.U8(Type);
        switch (Type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: o.U8(MaxLen); break;
            case 0x6A: case 0x6C: o.U8(MaxLen); o.U8(Prec); o.U8(Scale); break;
            case 0x29: case 0x2A: case 0x2B: o.U8(Scale); break;
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: o.U16(MaxLen); o.Bytes(Collation ?? DefaultCollation); break;
            case 0xA5: case 0xAD: o.U16(MaxLen); break;
            case 0x23: case 0x63: o.I32(MaxLen); o.Bytes(Collation ?? DefaultCollation); break;
            case 0x22: o.I32(MaxLen); break;
            case 0xF1: o.U8(0); break;
        }
    }

    static readonly DateTime Base1900 = new DateTime(1900, 1, 1), Base0001 = new DateTime(1, 1, 1);
    static bool IsN(byte t) => t is 0xE7 or 0xEF or 0x63 or 0xF1;
    static bool IsBin(byte t) => t is 0xA5 or 0xAD or 0x22;

    /// <summary>Reads a parameter value (TYPE_VARBYTE); NULL comes back as DBNull.</summary>
    public object ReadValue(PayloadReader r)
    {
        int fixedLen = FixedLen(Type);
        int len;
        byte[] data;
        if (fixedLen >= 0) { len = fixedLen; if (Type == 0x1F) return DBNull.Value; }
        else if (IsPlp)
        {
            ulong total = r.U64();
            if (total == ulong.MaxValue) return DBNull.Value;
            var ms = new MemoryStream();
            for (int chunk; (chunk = r.I32()) != 0;) ms.Write(r.Bytes(chunk));
            data = ms.ToArray();
            return Type == 0xF1 || IsN(Type) ? Encoding.Unicode.GetString(data) : IsBin(Type) ? data : Ansi.GetString(data);
        }
        else if (IsUsLen) { len = r.U16(); if (len == 0xFFFF) return DBNull.Value; }
        else if (Type is 0x23 or 0x63 or 0x22) { len = r.I32(); if (len == -1) return DBNull.Value; }
        else { len = r.U8(); if (len == 0) return DBNull.Value; }
        data = r.Bytes(len);
        var s = data.AsSpan();
        switch (Type)
        {
            case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x26:
                return len switch { 1 => (int)s[0], 2 => (int)BinaryPrimitives.ReadInt16LittleEndian(s), 4 => BinaryPrimitives.ReadInt32LittleEndian(s), _ => (object)BinaryPrimitives.ReadInt64LittleEndian(s) };
            case 0x68: return s[0] != 0;
            case 0x3B: case 0x3E: case 0x6D:
                return len == 4 ? (double)BinaryPrimitives.ReadSingleLittleEndian(s) : BinaryPrimitives.ReadDoubleLittleEndian(s);
            case 0x3C: case 0x7A: case 0x6E:
                long m = len == 4 ? BinaryPrimitives.ReadInt32LittleEndian(s)
                    : ((long)BinaryPrimitives.ReadInt32LittleEndian(s) << 32) | BinaryPrimitives.ReadUInt32LittleEndian(s[4..]);
                return m / 10000m;
            case 0x3A: case 0x3D: case 0x6F:
                if (len == 4) return Base1900.AddDays(BinaryPrimitives.ReadUInt16LittleEndian(s)).AddMinutes(BinaryPrimitives.ReadUInt16LittleEndian(s[2..]));
                var ms300 = Math.Round(BinaryPrimitives.ReadUInt32LittleEndian(s[4..]) * 10 / 3.0);
                return Base1900.AddDays(BinaryPrimitives.ReadInt32LittleEndian(s)).AddMilliseconds(ms300);
            case 0x6A: case 0x6C:
                var mag = new BigInteger(s[1..], isUnsigned: true).ToString(CultureInfo.InvariantCulture).PadLeft(Scale + 1, '0');
                var txt = (s[0] == 0 ? "-" : "") + (Scale == 0 ? mag : mag[..^Scale] + "." + mag[^Scale..]);
                return decimal.TryParse(txt, NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : txt;
            case 0x24: return new Guid(s).ToString();
            case 0x28: return Base0001.AddDays(Int24(s));
            case 0x29: return new DateTime(1, 1, 1).Add(TimeSpan.FromTicks(TimeTicks(s, Scale))).TimeOfDay;
            case 0x2A: return Base0001.AddDays(Int24(s[(len - 3)..])).AddTicks(TimeTicks(s[..(len - 3)], Scale));
            case 0x2B:
                var utc = Base0001.AddDays(Int24(s[(len - 5)..])).AddTicks(TimeTicks(s[..(len - 5)], Scale));
                return utc.AddMinutes(BinaryPrimitives.ReadInt16LittleEndian(s[(len - 2)..]));
        }
        if (IsBin(Type)) return data;
        return IsN(Type) ? Encoding.Unicode.GetString(data) : Ansi.GetString(data);
    }

    static int Int24(ReadOnlySpan<byte> s) => s[0] | s[1] << 8 | s[2] << 16;
    static long TimeTicks(ReadOnlySpan<byte> s, int scale)
    {
        long v = 0;
        for (int i = s.Length - 1; i >= 0; i--) v = v << 8 | s[i];
        for (int i = scale; i < 7; i++) v *= 10;
        return v;
    }

    /// <summary>Writes a value of this type (ROW column data or RETURNVALUE value).</summary>
    public void WriteValue(TdsOut o, object v)
    {
        bool isNull = v == null || v is DBNull;
        if (isNull)
        {
            if (IsPlp) o.I64(-1);
            else if (IsUsLen) o.U16(0xFFFF);
            else if (Type is 0x23 or 0x63 or 0x22) o.I32(-1);
            else if (FixedLen(Type) < 0) o.U8(0);
            else o.Bytes(new byte[FixedLen(Type)]);
            return;
        }
        var inv = CultureInfo.InvariantCulture;
        bool fixedType = FixedLen(Type) >= 0;
        switch (Type)
        {
            case 0x30: case 0x34: case 0x38: case 0x7F: case 0x26:
                long n = Convert.ToInt64(v is string sv ? decimal.Parse(sv, inv) : v is bool b0 ? (b0 ? 1 : 0) : v, inv);
                int nl = fixedType ? FixedLen(Type) : MaxLen;
                if (!fixedType) o.U8(nl);
                if (nl == 1) o.U8((byte)n); else if (nl == 2) o.U16((ushort)(short)n); else if (nl == 4) o.I32((int)n); else o.I64(n);
                return;
            case 0x32: case 0x68:
                if (!fixedType) o.U8(1);
                o.U8(v is bool bb ? (bb ? 1 : 0) : v is string bs ? (bs == "1" || bs.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0) : Convert.ToDecimal(v, inv) != 0 ? 1 : 0);
                return;
            case 0x3B: case 0x3E: case 0x6D:
                double dv = Convert.ToDouble(v is string fs ? double.Parse(fs, inv) : v, inv);
                int fl = fixedType ? FixedLen(Type) : MaxLen;
                if (!fixedType) o.U8(fl);
                if (fl == 4) o.I32(BitConverter.SingleToInt32Bits((float)dv)); else o.I64(BitConverter.DoubleToInt64Bits(dv));
                return;
            case 0x3C: case 0x7A: case 0x6E:
                long money = (long)Math.Round(ToDecimal(v) * 10000m);
                int ml = fixedType ? FixedLen(Type) : MaxLen;
                if (!fixedType) o.U8(ml);
                if (ml == 4) o.I32((int)money); else { o.I32((int)(money >> 32)); o.I32((int)money); }
                return;
            case 0x3A: case 0x3D: case 0x6F:
                var dt = ToDateTime(v);
                int dl = fixedType ? FixedLen(Type) : MaxLen;
                if (dt < new DateTime(1753, 1, 1)) { if (!fixedType) { o.U8(0); return; } dt = new DateTime(1753, 1, 1); }
                if (!fixedType) o.U8(dl);
                if (dl == 4) { o.U16((ushort)(dt.Date - Base1900).Days); o.U16((ushort)(int)dt.TimeOfDay.TotalMinutes); return; }
                int days = (dt.Date - Base1900).Days;
                long ticks300 = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                if (ticks300 >= 300L * 86400) { days++; ticks300 = 0; }
                o.I32(days); o.I32((int)ticks300);
                return;
            case 0x6A: case 0x6C:
                WriteDecimal(o, v is decimal dd ? dd.ToString(inv) : Convert.ToString(v, inv));
                return;
            case 0x24: o.U8(16); o.Bytes(Guid.Parse(Convert.ToString(v, inv)).ToByteArray()); return;
            case 0x28: o.U8(3); WriteInt24(o, (ToDateTime(v).Date - Base0001).Days); return;
            case 0x29: case 0x2A: case 0x2B:
                var when = v is TimeSpan ts ? Base0001.Add(ts) : ToDateTime(v);
                int tl = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
                long tv = when.TimeOfDay.Ticks;
                for (int i = Scale; i < 7; i++) tv /= 10;
                o.U8(tl + (Type == 0x29 ? 0 : 3) + (Type == 0x2B ? 2 : 0));
                for (int i = 0; i < tl; i++) o.U8((int)(tv >> (8 * i)));
                if (Type != 0x29) WriteInt24(o, (when.Date - Base0001).Days);
                // The offset is always written as zero, so the value goes out as UTC with no
                // offset. SQL Server sends the offset stored with the value.
                if (Type == 0x2B) o.U16(0);
                return;
        }
        byte[] bytes = IsBin(Type) ? (v is byte[] raw ? raw : Encoding.UTF8.GetBytes(ToText(v)))
            : (IsN(Type) ? Encoding.Unicode : Ansi).GetBytes(ToText(v));
        if (IsPlp) { o.I64(bytes.Length); if (bytes.Length > 0) { o.I32(bytes.Length); o.Bytes(bytes); } o.I32(0); return; }
        if (Type is 0x23 or 0x63 or 0x22) { o.I32(bytes.Length); o.Bytes(bytes); return; }
        int cap = Math.Min(MaxLen, 0xFFFE);
        if (bytes.Length > cap) bytes = bytes[..(IsN(Type) ? cap & ~1 : cap)];
        o.U16(bytes.Length); o.Bytes(bytes);
    }

    static void WriteInt24(TdsOut o, int v) { o.U8(v); o.U8(v >> 8); o.U8(v >> 16); }

    void WriteDecimal(TdsOut o, string text)
    {
        text = text.Trim();
        bool neg = text.StartsWith('-');
        text = text.TrimStart('-', '+');
        int dot = text.IndexOf('.');
        string ip = dot < 0 ? text : text[..dot], fp = dot < 0 ? "" : text[(dot + 1)..];
        fp = fp.Length >= Scale ? fp[..Scale] : fp.PadRight(Scale, '0');
        var mag = BigInteger.Parse("0" + ip + fp, CultureInfo.InvariantCulture);
        int len = MaxLen is 5 or 9 or 13 or 17 ? MaxLen : DecLen(Prec);
        var magBytes = mag.ToByteArray(isUnsigned: true);
        o.U8(len); o.U8(neg && !mag.IsZero ? 0 : 1);
        for (int i = 0; i < len - 1; i++) o.U8(i < magBytes.Length ? magBytes[i] : 0);
    }

    public static decimal ToDecimal(object v) => v is string s ? decimal.Parse(s, CultureInfo.InvariantCulture) : Convert.ToDecimal(v, CultureInfo.InvariantCulture);

    public static DateTime ToDateTime(object v) => v switch
    {
        DateTime d => d,
        DateTimeOffset dto => dto.DateTime,
        byte[] b => System.DateTime.Parse(Encoding.UTF8.GetString(b), CultureInfo.InvariantCulture),
        _ => System.DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)
    };

    public static string ToText(object v) => v switch
    {
        string s => s,
        byte[] b => Encoding.UTF8.GetString(b),
        DateTime d => d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
        bool bo => bo ? "1" : "0",
        _ => Convert.ToString(v, CultureInfo.InvariantCulture)
    };
}

/// <summary>Reads the fields of a message payload (little-endian, UCS-2 strings).</summary>
sealed class PayloadReader
{
    public readonly byte[] B; public int P;
    public PayloadReader(byte[] b, int p = 0) { B = b; P = p; }
    public bool More => P < B.Length;
    public byte U8() => B[P++];
    public ushort U16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(B.AsSpan(P)); P += 2; return v; }
    public int I32() { var v = BinaryPrimitives.ReadInt32LittleEndian(B.AsSpan(P)); P += 4; return v; }
    public ulong U64() { var v = BinaryPrimitives.ReadUInt64LittleEndian(B.AsSpan(P)); P += 8; return v; }
    public byte[] Bytes(int n) { var v = B.AsSpan(P, n).ToArray(); P += n; return v; }
    public string Ucs2(int chars) { var v = Encoding.Unicode.GetString(B, P, chars * 2); P += chars * 2; return v; }
    public string BVarChar() => Ucs2(U8());
    public string USVarChar() => Ucs2(U16());
}

/// <summary>Buffers a response and sends it as TDS packets (type 4) of the negotiated size.</summary>
sealed class TdsOut
{
    readonly Stream net; byte[] buf = new byte[16384]; int len; byte packetId = 1;
    public int PacketSize = 4096; public ushort Spid;
    public TdsOut(Stream s, ushort spid) { net = s; Spid = spid; }

    void Room(int n) { if (len + n > buf.Length) Array.Resize(ref buf, Math.Max(buf.Length * 2, len + n)); }
    public void U8(int v) { Room(1); buf[len++] = (byte)v; }
    public void U16(int v) { Room(2); BinaryPrimitives.WriteUInt16LittleEndian(buf.AsSpan(len), (ushort)v); len += 2; }
    public void I32(int v) { Room(4); BinaryPrimitives.WriteInt32LittleEndian(buf.AsSpan(len), v); len += 4; }
    public void I64(long v) { Room(8); BinaryPrimitives.WriteInt64LittleEndian(buf.AsSpan(len), v); len += 8; }
    public void Bytes(ReadOnlySpan<byte> b) { Room(b.Length); b.CopyTo(buf.AsSpan(len)); len += b.Length; }
    public void Ucs2(string s) => Bytes(Encoding.Unicode.GetBytes(s));
    public void BVarChar(string s) { s ??= ""; if (s.Length > 255) s = s[..255]; U8(s.Length); Ucs2(s); }
    public void USVarChar(string s) { s ??= ""; if (s.Length > 32000) s = s[..32000]; U16(s.Length); Ucs2(s); }

    /// <summary>Sends full packets while more than one packet's worth is buffered.</summary>
    public void MaybeFlush() { int body = PacketSize - 8; while (len > body) SendChunk(body, false); }

    /// <summary>Sends everything buffered; the last packet carries END OF MESSAGE.</summary>
    public void Flush()
    {
        int body = PacketSize - 8;
        while (len > body) SendChunk(body, false);
        SendChunk(len, true);
        packetId = 1;
    }

    void SendChunk(int n, bool last)
    {
        var head = new byte[8];
        head[0] = 4; head[1] = (byte)(last ? 1 : 0);
        BinaryPrimitives.WriteUInt16BigEndian(head.AsSpan(2), (ushort)(n + 8));
        BinaryPrimitives.WriteUInt16BigEndian(head.AsSpan(4), Spid);
        head[6] = packetId++;
        net.Write(head); net.Write(buf, 0, n);
        Buffer.BlockCopy(buf, n, buf, 0, len - n); len -= n;
        if (last) net.Flush();
    }

    // ---- tokens ----
    public void EnvChange(byte type, string now, string old)
    {
        U8(0xE3); U16(3 + 2 * (now.Length + old.Length)); U8(type); BVarChar(now); BVarChar(old);
    }

    public void EnvChangeBytes(byte type, byte[] now, byte[] old)
    {
        U8(0xE3); U16(3 + now.Length + old.Length); U8(type); U8(now.Length); Bytes(now); U8(old.Length); Bytes(old);
    }

    public void LoginAck(string progName)
    {
        // The TDS version and server version are fixed, whatever the client asked for in LOGIN7.
        // SQL Server acknowledges the version it negotiated with the client.
        U8(0xAD); U16(1 + 4 + 1 + 2 * progName.Length + 4); U8(1);
        Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); BVarChar(progName);
        Bytes(new byte[] { 13, 0, 0x0F, 0xA1 });
    }

    public const int DoneMore = 0x01, DoneError = 0x02, DoneInXact = 0x04, DoneCount = 0x10, DoneAttn = 0x20;
    public const int CmdSelect = 0xC1, CmdInsert = 0xC3, CmdExec = 0xE0;

    /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
    public void Done(byte token, int status, int curCmd, long count)
    {
        U8(token); U16(status); U16(curCmd); I64(count < 0 ? 0 : count);
    }

    public void Error(int number, byte state, byte cls, string message, string proc = "", bool info = false)
    {
        message ??= ""; if (message.Length > 4000) message = message[..4000];
        // The server name is fixed and the line number is always 1. SQL Server sends its own name
        // and the line of the batch that failed.
        const string server = "SQLSERVER";
        U8(info ? 0xAB : 0xAA);
        U16(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 2 * proc.Length + 4);
        I32(number); U8(state); U8(cls); USVarChar(message); BVarChar(server); BVarChar(proc); I32(1);
    }

    public void ColMetadata(IList<(string Name, TypeInfo Type)> cols)
    {
        U8(0x81); U16(cols.Count);
        // Every column goes out with user type 0 and only the nullable flag, and strings get one
        // fixed collation. SQL Server sends each column's real nullability, identity and
        // collation.
        foreach (var (name, t) in cols) { I32(0); U16(0x0001); t.Write(this); BVarChar(name); }
    }

    public void ReturnValue(int ordinal, string name, TypeInfo t, object value)
    {
        U8(0xAC); U16(ordinal); BVarChar(name); U8(0x01); I32(0); U16(0x0001); t.Write(this); t.WriteValue(this, value);
    }

    public void ReturnStatus(int v) { U8(0x79); I32(v); }
}
