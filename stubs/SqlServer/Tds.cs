// A stand-in for SQL Server, used because SQL Server can't be had on this machine; it speaks TDS
// and hands calls to MariaDB. This file is the TDS wire format ([MS-TDS]): packets, tokens, the
// parameter types the client sends and the column types the stand-in answers with.
using System.Buffers.Binary;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>
/// Tds gathers one client message by joining packet bodies up to the end-of-message bit, TdsReader
/// then walks that body with a shared Pos that every read advances, TdsWriter buffers the reply's
/// tokens and cuts them into Reply packets on Flush, and TdsColumn writes each result column's
/// COLMETADATA entry and ROW values through that writer.
/// </summary>
static class Tds
{
    public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
    public const byte TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF;
    public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
    public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdExecute = 0xE0;
    // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, ignore case/kana/width, sort id 52 (code page 1252).
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    public static Encoding Ansi => Encoding.GetEncoding(1252);

    // One message: the packets up to the one with the EOM bit, their bodies joined.
    public static (byte Type, byte Status, byte[] Data)? ReadMessage(Stream s)
    {
        var body = new MemoryStream();
        var h = new byte[8];
        byte type = 0, status = 0;
        for (bool first = true; ; first = false)
        {
            if (!ReadExact(s, h, 8)) return null;
            int len = BinaryPrimitives.ReadUInt16BigEndian(h.AsSpan(2));
            if (len < 8) throw new InvalidDataException("bad TDS packet length");
            if (first) { type = h[0]; status = h[1]; }
            var b = new byte[len - 8];
            if (!ReadExact(s, b, b.Length)) return null;
            body.Write(b);
            if ((h[1] & 0x01) != 0) return (type, status, body.ToArray());
        }
    }

    static bool ReadExact(Stream s, byte[] b, int n)
    {
        for (int got = 0; got < n;)
        {
            int r = s.Read(b, got, n - got);
            if (r <= 0) return false;
            got += r;
        }
        return true;
    }
}

// Reads little-endian TDS values out of one message.
sealed class TdsReader(byte[] data, int pos = 0)
{
    public readonly byte[] Data = data;
    public int Pos = pos;
    public bool More => Pos < Data.Length;
    public byte U8() => Data[Pos++];
    public ushort U16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(Data.AsSpan(Pos)); Pos += 2; return v; }
    public int I32() { var v = BinaryPrimitives.ReadInt32LittleEndian(Data.AsSpan(Pos)); Pos += 4; return v; }
    public uint U32() => (uint)I32();
    public ulong U64() { var v = BinaryPrimitives.ReadUInt64LittleEndian(Data.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Bytes(int n) { var v = Data.AsSpan(Pos, n).ToArray(); Pos += n; return v; }
    public string Ucs2(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public string BVarChar() => Ucs2(U8());
    public string UsVarChar() => Ucs2(U16());

    // A variable-length integer of n bytes (n <= 8), little-endian.
    public ulong UIntN(int n) { ulong v = 0; for (int i = 0; i < n; i++) v |= (ulong)Data[Pos + i] << (8 * i); Pos += n; return v; }

    // Partially length-prefixed bytes: total length, then chunks until a zero-length one.
    public byte[] Plp()
    {
        ulong total = U64();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (uint n; (n = U32()) != 0;) ms.Write(Bytes((int)n));
        return ms.ToArray();
    }

    // TYPE_INFO followed by the value, as an RPC parameter carries it; null for SQL NULL.
    public object TypedValue()
    {
        byte t = U8();
        switch (t)
        {
            case 0x1F: return null;                                   // NULLTYPE
            case 0x30: return U8();                                   // INT1
            case 0x32: return U8() != 0;                              // BIT
            case 0x34: return (short)U16();                           // INT2
            case 0x38: return I32();                                  // INT4
            case 0x7F: return (long)U64();                            // INT8
            case 0x3B: return BitConverter.Int32BitsToSingle(I32());  // FLT4
            case 0x3E: return BitConverter.Int64BitsToDouble((long)U64()); // FLT8
            case 0x3A: return SmallDateTime(U16(), U16());            // DATETIM4
            case 0x3D: return DateTime(I32(), U32());                 // DATETIME
            case 0x7A: return I32() / 10000m;                         // MONEY4
            case 0x3C: return Money(I32(), U32());                    // MONEY
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
            {
                U8(); // max length
                int n = U8();
                if (n == 0) return null;
                return t switch
                {
                    0x26 => n switch { 1 => (object)U8(), 2 => (short)U16(), 4 => I32(), _ => (long)U64() },
                    0x68 => U8() != 0,
                    0x6D => n == 4 ? BitConverter.Int32BitsToSingle(I32()) : BitConverter.Int64BitsToDouble((long)U64()),
                    0x6E => n == 4 ? I32() / 10000m : Money(I32(), U32()),
                    0x6F => n == 4 ? SmallDateTime(U16(), U16()) : DateTime(I32(), U32()),
                    _ => new Guid(Bytes(16)).ToString(),
                };
            }
            case 0x6A: case 0x6C:                                     // DECIMALN, NUMERICN
            {
                U8(); U8(); int scale = U8();
                int n = U8();
                if (n == 0) return null;
                bool positive = U8() != 0;
                var m = new BigInteger(Bytes(n - 1), isUnsigned: true);
                var d = (decimal)m / (decimal)BigInteger.Pow(10, scale);
                return positive ? d : -d;
            }
            case 0x28:                                                // DATEN
                return U8() == 0 ? null : new DateTime(0001, 1, 1).AddDays(UIntN(3));
            case 0x29: case 0x2A: case 0x2B:                          // TIMEN, DATETIME2N, DATETIMEOFFSETN
            {
                int scale = U8();
                int n = U8();
                if (n == 0) return null;
                int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                var time = TimeSpan.FromTicks((long)UIntN(tl) * (long)Math.Pow(10, 7 - scale));
                if (t == 0x29) return time;
                var dt = new DateTime(0001, 1, 1).AddDays(UIntN(3)) + time;
                // DATETIMEOFFSET: UTC date/time plus the offset; MariaDB gets the local clock time,
                // as SQL Server's conversion to datetime keeps it.
                return t == 0x2A ? dt : dt.AddMinutes((short)U16());
            }
            case 0xA5: case 0xA7: case 0xAD: case 0xAF: case 0xE7: case 0xEF:
            {
                int max = U16();
                bool chars = t is 0xA7 or 0xAF or 0xE7 or 0xEF, unicode = t is 0xE7 or 0xEF;
                // The collation sent with a text parameter is skipped, and non-Unicode text is
                // always decoded as code page 1252, whereas SQL Server decodes it by the collation
                // the client sent.
                if (chars) Bytes(5); // collation
                byte[] b;
                if (max == 0xFFFF) b = Plp();
                else { int n = U16(); b = n == 0xFFFF ? null : Bytes(n); }
                if (b == null) return null;
                return !chars ? b : unicode ? Encoding.Unicode.GetString(b) : Tds.Ansi.GetString(b);
            }
            case 0x22: case 0x23: case 0x63:                          // IMAGE, TEXT, NTEXT
            {
                I32();
                if (t != 0x22) Bytes(5);
                int n = I32();
                if (n == -1) return null;
                var b = Bytes(n);
                return t == 0x22 ? b : t == 0x63 ? Encoding.Unicode.GetString(b) : Tds.Ansi.GetString(b);
            }
            default:
                throw new NotSupportedException($"parameter type 0x{t:X2} is not handled by the SQL Server stand-in");
        }
    }

    static DateTime DateTime(int days, uint ticks300) =>
        new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(ticks300 * (10_000_000.0 / 300)));
    static DateTime SmallDateTime(ushort days, ushort minutes) => new DateTime(1900, 1, 1).AddDays(days).AddMinutes(minutes);
    static decimal Money(int hi, uint lo) => (((long)hi << 32) | lo) / 10000m;
}

// Writes a reply as TDS packets of the negotiated size; full packets go out as soon as they fill.
sealed class TdsWriter(Stream stream, int packetSize)
{
    readonly MemoryStream buf = new();
    byte packetId = 1;
    public int PacketSize = packetSize;

    public void U8(int v) => buf.WriteByte((byte)v);
    public void U16(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)v); buf.Write(b); }
    public void I32(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); buf.Write(b); }
    public void I64(long v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, v); buf.Write(b); }
    public void Raw(ReadOnlySpan<byte> b) => buf.Write(b);
    public void UIntN(ulong v, int n) { for (int i = 0; i < n; i++) buf.WriteByte((byte)(v >> (8 * i))); }
    public void BVarChar(string s) { U8(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

    public void Plp(byte[] b)
    {
        if (b == null) { I64(-1); return; }
        I64(b.Length);
        if (b.Length > 0) { I32(b.Length); Raw(b); }
        I32(0);
    }

    public void Done(byte token, int status, int curCmd, long rows)
    {
        U8(token); U16(status); U16(curCmd); I64(rows);
    }

    public void EnvChange(byte type, string newValue, string oldValue)
    {
        U8(0xE3); U16(3 + 2 * (newValue.Length + oldValue.Length)); U8(type);
        BVarChar(newValue); BVarChar(oldValue);
    }

    public void Error(int number, string message, string server, string proc)
    {
        if (message.Length > 4000) message = message[..4000];
        if (proc.Length > 128) proc = proc[..128];
        U8(0xAA);
        U16(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 2 * proc.Length + 4);
        I32(number); U8(1); U8(16);
        UsVarChar(message); BVarChar(server); BVarChar(proc);
        I32(1);
    }

    // Sends what is buffered: whole packets only, unless this ends the message.
    public void Flush(bool endOfMessage)
    {
        var d = buf.GetBuffer();
        int n = (int)buf.Length, off = 0, max = PacketSize - 8;
        while (n - off > max) { Packet(d, off, max, false); off += max; }
        if (endOfMessage) { Packet(d, off, n - off, true); off = n; }
        Buffer.BlockCopy(d, off, d, 0, n - off);
        buf.SetLength(n - off);
        if (endOfMessage) stream.Flush();
    }

    void Packet(byte[] d, int off, int len, bool eom)
    {
        var p = new byte[len + 8];
        p[0] = Tds.Reply; p[1] = (byte)(eom ? 1 : 0);
        BinaryPrimitives.WriteUInt16BigEndian(p.AsSpan(2), (ushort)(len + 8));
        // The SPID field is always 51 here, whereas SQL Server writes the session's own id.
        BinaryPrimitives.WriteUInt16BigEndian(p.AsSpan(4), 51);
        p[6] = packetId++;
        Buffer.BlockCopy(d, off, p, 8, len);
        stream.Write(p);
    }
}

// A result column: how a MariaDB column goes out in COLMETADATA and ROW tokens.
sealed class TdsColumn
{
    public string Name;
    public byte Type;      // INTN 0x26, BITN 0x68, FLTN 0x6D, DECIMALN 0x6A, DATEN 0x28, DATETIME2N 0x2A, NVARCHAR 0xE7, BIGVARBIN 0xA5
    public int Size;       // byte width for INTN/FLTN; 0xFFFF (MAX, sent as PLP) or 8000 for NVARCHAR/BIGVARBIN
    public byte Precision, Scale;

    public void WriteMetadata(TdsWriter w)
    {
        w.I32(0);      // user type
        // Every column is flagged only as nullable, with user type 0, whatever the MariaDB column
        // allows; SQL Server sets these flags per column.
        w.U16(0x0001); // flags: nullable
        w.U8(Type);
        switch (Type)
        {
            case 0x26: case 0x68: case 0x6D: w.U8(Size); break;
            // Decimals always declare and send 17 bytes, where SQL Server uses 5, 9, 13 or 17
            // depending on the precision.
            case 0x6A: w.U8(17); w.U8(Precision); w.U8(Scale); break;
            // DATETIME2N always declares scale 7, where SQL Server sends the column's declared
            // scale.
            case 0x2A: w.U8(7); break;
            case 0x28: break;
            case 0xE7: w.U16(Size); w.Raw(Tds.Collation); break;
            case 0xA5: w.U16(Size); break;
        }
        w.BVarChar(Name.Length > 128 ? Name[..128] : Name);
    }

    public void WriteValue(TdsWriter w, object v)
    {
        bool isNull = v == null || v is DBNull;
        switch (Type)
        {
            case 0x26:
                if (isNull) { w.U8(0); break; }
                w.U8(Size); w.UIntN((ulong)Convert.ToInt64(v), Size); break;
            case 0x68:
                if (isNull) { w.U8(0); break; }
                w.U8(1); w.U8(Convert.ToUInt64(v) != 0 ? 1 : 0); break;
            case 0x6D:
                if (isNull) { w.U8(0); break; }
                w.U8(Size);
                if (Size == 4) w.I32(BitConverter.SingleToInt32Bits(Convert.ToSingle(v)));
                else w.I64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v)));
                break;
            case 0x6A:
            {
                if (isNull) { w.U8(0); break; }
                var d = Convert.ToDecimal(v);
                int[] bits = decimal.GetBits(d);
                int s = (bits[3] >> 16) & 0xFF;
                var m = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
                if (s < Scale) m *= BigInteger.Pow(10, Scale - s);
                else if (s > Scale) { var p = BigInteger.Pow(10, s - Scale); m = (m * 2 + p) / (p * 2); }
                var b = new byte[16];
                m.TryWriteBytes(b, out _, isUnsigned: true);
                w.U8(17); w.U8(d < 0 && !m.IsZero ? 0 : 1); w.Raw(b);
                break;
            }
            case 0x28:
                if (isNull) { w.U8(0); break; }
                w.U8(3); w.UIntN((ulong)(Convert.ToDateTime(v).Ticks / TimeSpan.TicksPerDay), 3); break;
            case 0x2A:
            {
                if (isNull) { w.U8(0); break; }
                long ticks = Convert.ToDateTime(v).Ticks;
                w.U8(8); w.UIntN((ulong)(ticks % TimeSpan.TicksPerDay), 5); w.UIntN((ulong)(ticks / TimeSpan.TicksPerDay), 3);
                break;
            }
            case 0xE7:
            {
                byte[] b = isNull ? null : Encoding.Unicode.GetBytes(Text(v));
                if (Size == 0xFFFF) w.Plp(b);
                else if (b == null) w.U16(0xFFFF);
                else { int n = Math.Min(b.Length, Size); w.U16(n); w.Raw(b.AsSpan(0, n)); }
                break;
            }
            case 0xA5:
            {
                byte[] b = isNull ? null : v as byte[] ?? Encoding.UTF8.GetBytes(Text(v));
                if (Size == 0xFFFF) w.Plp(b);
                else if (b == null) w.U16(0xFFFF);
                else { int n = Math.Min(b.Length, Size); w.U16(n); w.Raw(b.AsSpan(0, n)); }
                break;
            }
        }
    }

    static string Text(object v) => v switch
    {
        string s => s,
        byte[] b => Encoding.UTF8.GetString(b),
        DateTime d => d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss.FFFFFFF"),
        IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
        _ => v.ToString(),
    };
}
