// Stand-in for Microsoft SQL Server, used because SQL Server can't be had on this machine.
// This file holds the TDS 7.x wire format: packets, the tokens the server sends, and the
// decoding of RPC parameter values. Only what System.Data.SqlClient needs is covered.
using System.Buffers.Binary;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>SQL Server's data types as this stand-in sends them back.</summary>
internal enum SqlType { Int, BigInt, SmallInt, TinyInt, Bit, Decimal, Money, Float, Real, DateTime, Date, Time, NVarChar, UniqueIdentifier, VarBinary }

internal sealed class ResultColumn
{
    public ResultColumn(string name, SqlType type, byte precision = 0, byte scale = 0)
    {
        Name = name;
        Type = type;
        Precision = precision;
        Scale = scale;
    }

    public string Name { get; set; }
    public SqlType Type { get; set; }
    public byte Precision { get; set; }
    public byte Scale { get; set; }
    public bool IsMax { get; set; }
}

internal sealed class ResultSet
{
    public List<ResultColumn> Columns { get; } = new();
    public List<object?[]> Rows { get; } = new();
}

/// <summary>A parameter value sent in an RPC request.</summary>
internal sealed record RpcValue(string Name, byte TdsType, object? Value);

internal sealed class TdsReader
{
    private readonly byte[] _data;

    public TdsReader(byte[] data, int position = 0)
    {
        _data = data;
        Position = position;
    }

    public int Position { get; set; }
    public bool AtEnd => Position >= _data.Length;
    public byte Peek() => _data[Position];
    public byte Byte() => _data[Position++];
    public ushort UInt16() => BinaryPrimitives.ReadUInt16LittleEndian(Take(2));
    public int Int32() => BinaryPrimitives.ReadInt32LittleEndian(Take(4));
    public uint UInt32() => BinaryPrimitives.ReadUInt32LittleEndian(Take(4));
    public long Int64() => BinaryPrimitives.ReadInt64LittleEndian(Take(8));
    public byte[] Bytes(int count) => Take(count).ToArray();
    public string Unicode(int chars) => Encoding.Unicode.GetString(Take(chars * 2));
    public string BVarChar() => Unicode(Byte());
    public string UsVarChar() => Unicode(UInt16());

    private ReadOnlySpan<byte> Take(int count)
    {
        var span = _data.AsSpan(Position, count);
        Position += count;
        return span;
    }
}

internal sealed class TdsWriter
{
    // Latin1_General_CI_AS / code page 1252: LCID 0x0409 with the usual comparison flags.
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    private readonly MemoryStream _buffer = new();

    public void Byte(byte value) => _buffer.WriteByte(value);
    public void Bytes(ReadOnlySpan<byte> value) => _buffer.Write(value);
    public void UInt16(ushort value) => Bytes(BitConverter.GetBytes(value));
    public void Int32(int value) => Bytes(BitConverter.GetBytes(value));
    public void Int64(long value) => Bytes(BitConverter.GetBytes(value));
    public void Unicode(string value) => Bytes(Encoding.Unicode.GetBytes(value));

    public void BVarChar(string value)
    {
        Byte((byte)value.Length);
        Unicode(value);
    }

    public void UsVarChar(string value)
    {
        UInt16((ushort)value.Length);
        Unicode(value);
    }

    /// <summary>Drops what was written since the last Send.</summary>
    public void Clear() => _buffer.SetLength(0);

    /// <summary>Sends the buffered message as packets of at most packetSize bytes, then clears it.</summary>
    public void Send(Stream stream, byte packetType, int packetSize)
    {
        var data = _buffer.GetBuffer();
        int length = (int)_buffer.Length, offset = 0;
        byte packetId = 1;
        var packet = new byte[packetSize];
        do
        {
            int chunk = Math.Min(packetSize - 8, length - offset);
            bool last = offset + chunk >= length;
            packet[0] = packetType;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)(chunk + 8));
            // The SPID bytes are always zero here, while SQL Server puts the session's process id
            // in the header of every packet it sends.
            packet[4] = packet[5] = 0;
            packet[6] = packetId++;
            packet[7] = 0;
            Array.Copy(data, offset, packet, 8, chunk);
            stream.Write(packet, 0, chunk + 8);
            offset += chunk;
        }
        while (offset < length);
        stream.Flush();
        Clear();
    }

    public void EnvChange(byte type, string newValue, string oldValue)
    {
        Byte(0xE3);
        UInt16((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
        Byte(type);
        BVarChar(newValue);
        BVarChar(oldValue);
    }

    public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        Byte(0xE3);
        UInt16((ushort)(3 + newValue.Length + oldValue.Length));
        Byte(type);
        Byte((byte)newValue.Length);
        Bytes(newValue);
        Byte((byte)oldValue.Length);
        Bytes(oldValue);
    }

    /// <summary>An ERROR (0xAA) or INFO (0xAB) token.</summary>
    public void Message(bool isError, int number, byte state, byte severity, string text, string server)
    {
        Byte(isError ? (byte)0xAA : (byte)0xAB);
        UInt16((ushort)(4 + 1 + 1 + 2 + text.Length * 2 + 1 + server.Length * 2 + 1 + 4));
        Int32(number);
        Byte(state);
        Byte(severity);
        UsVarChar(text);
        BVarChar(server);
        // The procedure name is always empty and the line number is always 1, whereas SQL Server
        // reports the procedure and the line where the message arose.
        BVarChar("");
        Int32(1);
    }

    public void LoginAck(string programName, byte[] serverVersion)
    {
        Byte(0xAD);
        UInt16((ushort)(1 + 4 + 1 + programName.Length * 2 + 4));
        Byte(1);
        Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        BVarChar(programName);
        Bytes(serverVersion);
    }

    /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
    public void Done(byte token, ushort status, ushort command, long rowCount)
    {
        Byte(token);
        UInt16(status);
        UInt16(command);
        Int64(rowCount);
    }

    public void ReturnStatus(int value)
    {
        Byte(0x79);
        Int32(value);
    }

    public void ColumnMetadata(ResultSet result)
    {
        Byte(0x81);
        UInt16((ushort)result.Columns.Count);
        foreach (var column in result.Columns)
        {
            Int32(0);           // user type
            // These flags are the same for every column, so every column reads as nullable, while
            // SQL Server sets nullability from each column's definition.
            UInt16(0x0009);     // nullable, updatability unknown
            switch (column.Type)
            {
                case SqlType.Int: Byte(0x26); Byte(4); break;
                case SqlType.BigInt: Byte(0x26); Byte(8); break;
                case SqlType.SmallInt: Byte(0x26); Byte(2); break;
                case SqlType.TinyInt: Byte(0x26); Byte(1); break;
                case SqlType.Bit: Byte(0x68); Byte(1); break;
                // Decimal is always described with the 17-byte maximum length, and Value always
                // writes 17 bytes. SQL Server picks the length (5, 9, 13 or 17) from the
                // precision.
                case SqlType.Decimal: Byte(0x6A); Byte(17); Byte(column.Precision); Byte(column.Scale); break;
                case SqlType.Money: Byte(0x6E); Byte(8); break;
                case SqlType.Float: Byte(0x6D); Byte(8); break;
                case SqlType.Real: Byte(0x6D); Byte(4); break;
                case SqlType.DateTime: Byte(0x6F); Byte(8); break;
                case SqlType.Date: Byte(0x28); break;
                // Time columns always carry scale 7, and Value always writes 5 bytes, whereas SQL
                // Server uses the column's declared scale.
                case SqlType.Time: Byte(0x29); Byte(7); break;
                case SqlType.UniqueIdentifier: Byte(0x24); Byte(16); break;
                // A non-max NVarChar or VarBinary is always described as 8000 bytes long, while
                // SQL Server sends the column's declared maximum length.
                case SqlType.NVarChar: Byte(0xE7); UInt16(column.IsMax ? (ushort)0xFFFF : (ushort)8000); Bytes(Collation); break;
                case SqlType.VarBinary: Byte(0xA5); UInt16(column.IsMax ? (ushort)0xFFFF : (ushort)8000); break;
            }
            BVarChar(column.Name);
        }
    }

    public void Row(ResultSet result, object?[] row)
    {
        Byte(0xD1);
        for (int i = 0; i < row.Length; i++)
        {
            Value(result.Columns[i], row[i]);
        }
    }

    private void Value(ResultColumn column, object? value)
    {
        if (value == null)
        {
            if (column.Type == SqlType.NVarChar || column.Type == SqlType.VarBinary)
            {
                if (column.IsMax) Int64(-1); else UInt16(0xFFFF);
            }
            else
            {
                Byte(0);
            }
            return;
        }
        switch (column.Type)
        {
            case SqlType.Int: Byte(4); Int32(Convert.ToInt32(value)); break;
            case SqlType.BigInt: Byte(8); Int64(Convert.ToInt64(value)); break;
            case SqlType.SmallInt: Byte(2); UInt16((ushort)Convert.ToInt16(value)); break;
            case SqlType.TinyInt: Byte(1); Byte(Convert.ToByte(value)); break;
            case SqlType.Bit: Byte(1); Byte(Convert.ToBoolean(value) ? (byte)1 : (byte)0); break;
            case SqlType.Float: Byte(8); Int64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(value))); break;
            case SqlType.Real: Byte(4); Int32(BitConverter.SingleToInt32Bits(Convert.ToSingle(value))); break;
            case SqlType.Money:
                long money = (long)Math.Round(Convert.ToDecimal(value) * 10000m);
                Byte(8);
                Int32((int)(money >> 32));
                Int32((int)money);
                break;
            case SqlType.Decimal:
                var d = Math.Round(Convert.ToDecimal(value), Math.Min((int)column.Scale, 28), MidpointRounding.AwayFromZero);
                var unscaled = Unscale(d, column.Scale);
                Byte(17);
                Byte(d < 0 ? (byte)0 : (byte)1);
                var bytes = new byte[16];
                unscaled.TryWriteBytes(bytes, out _, isUnsigned: true);
                Bytes(bytes);
                break;
            case SqlType.DateTime:
                var dt = (DateTime)value;
                int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                if (ticks >= 300L * 86400)
                {
                    days++;
                    ticks = 0;
                }
                Byte(8);
                Int32(days);
                Int32((int)ticks);
                break;
            case SqlType.Date:
                int dayNumber = ((DateTime)value).Date.Subtract(DateTime.MinValue).Days;
                Byte(3);
                Bytes(BitConverter.GetBytes(dayNumber).AsSpan(0, 3));
                break;
            case SqlType.Time:
                long timeTicks = ((TimeSpan)value).Ticks;
                Byte(5);
                Bytes(BitConverter.GetBytes(timeTicks).AsSpan(0, 5));
                break;
            case SqlType.UniqueIdentifier: Byte(16); Bytes(((Guid)value).ToByteArray()); break;
            case SqlType.NVarChar: VarLength(column, Encoding.Unicode.GetBytes(value.ToString()!)); break;
            case SqlType.VarBinary: VarLength(column, (byte[])value); break;
        }
    }

    private static BigInteger Unscale(decimal value, int scale)
    {
        var bits = decimal.GetBits(value);
        var mantissa = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
        int valueScale = (bits[3] >> 16) & 0xFF;
        return valueScale <= scale ? mantissa * BigInteger.Pow(10, scale - valueScale) : mantissa / BigInteger.Pow(10, valueScale - scale);
    }

    private void VarLength(ResultColumn column, byte[] data)
    {
        if (!column.IsMax)
        {
            UInt16((ushort)data.Length);
            Bytes(data);
            return;
        }
        Int64(data.Length);     // PLP: total length, one chunk, terminator
        if (data.Length > 0)
        {
            Int32(data.Length);
            Bytes(data);
        }
        Int32(0);
    }
}

internal static class Tds
{
    /// <summary>Reads one whole message (all packets up to end-of-message); null when the peer closed.</summary>
    public static (byte Type, byte Status, byte[] Payload)? ReadMessage(Stream stream)
    {
        var payload = new MemoryStream();
        var header = new byte[8];
        byte type = 0, firstStatus = 0;
        bool first = true;
        while (true)
        {
            if (!ReadExactly(stream, header, 8)) return null;
            int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
            var body = new byte[length - 8];
            if (!ReadExactly(stream, body, body.Length)) return null;
            payload.Write(body);
            if (first)
            {
                (type, firstStatus, first) = (header[0], header[1], false);
            }
            if ((header[1] & 0x01) != 0) return (type, firstStatus, payload.ToArray());
        }
    }

    private static bool ReadExactly(Stream stream, byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(buffer, read, count - read);
            if (n <= 0) return false;
            read += n;
        }
        return true;
    }

    /// <summary>Skips the ALL_HEADERS block that TDS 7.2+ puts before a batch, an RPC or a transaction request.</summary>
    public static void SkipAllHeaders(TdsReader reader)
    {
        int start = reader.Position;
        // The headers, including any transaction descriptor, are skipped unread, while SQL Server
        // reads them.
        int total = reader.Int32();
        reader.Position = start + total;
    }

    /// <summary>Reads an RPC parameter: name, status flags, TYPE_INFO and value.</summary>
    public static RpcValue ReadParameter(TdsReader r)
    {
        string name = r.BVarChar();
        r.Byte();   // status flags (output parameters are not supported)
        byte type = r.Byte();
        object? value;
        switch (type)
        {
            case 0x1F: value = null; break;
            case 0x30: value = r.Byte(); break;
            case 0x32: value = r.Byte() != 0; break;
            case 0x34: value = (short)r.UInt16(); break;
            case 0x38: value = r.Int32(); break;
            case 0x7F: value = r.Int64(); break;
            case 0x3B: value = BitConverter.Int32BitsToSingle(r.Int32()); break;
            case 0x3E: value = BitConverter.Int64BitsToDouble(r.Int64()); break;
            case 0x3D: value = ReadDateTime(r, 8); break;
            case 0x3A: value = ReadDateTime(r, 4); break;
            case 0x3C: value = ReadMoney(r, 8); break;
            case 0x7A: value = ReadMoney(r, 4); break;
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                r.Byte();
                value = ReadNullable(r, type);
                break;
            case 0x6A: case 0x6C:
                r.Byte(); r.Byte();
                byte scale = r.Byte();
                int decLength = r.Byte();
                value = decLength == 0 ? null : ReadDecimal(r, decLength, scale);
                break;
            case 0x28:
                value = r.Byte() == 0 ? null : DateTime.MinValue.AddDays(ReadUInt(r, 3));
                break;
            case 0x29: case 0x2A: case 0x2B:
                value = ReadTimeFamily(r, type, r.Byte());
                break;
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                ushort maxLength = r.UInt16();
                bool isChar = type != 0xA5 && type != 0xAD;
                if (isChar) r.Bytes(5);
                byte[]? data = maxLength == 0xFFFF ? ReadPlp(r) : ReadShortData(r);
                value = data == null ? null : Decode(type, data);
                break;
            case 0x23: case 0x63: case 0x22:
                r.Int32();
                if (type != 0x22) r.Bytes(5);
                int longLength = r.Int32();
                value = longLength < 0 ? null : Decode(type, r.Bytes(longLength));
                break;
            case 0xF1:
                if (r.Byte() != 0) throw new NotSupportedException("XML parameters with a schema are not supported.");
                var xml = ReadPlp(r);
                value = xml == null ? null : Encoding.Unicode.GetString(xml);
                break;
            // Types not listed here, such as sql_variant, table-valued parameters and CLR
            // user-defined types, throw, while SQL Server accepts them as RPC parameters.
            default:
                throw new NotSupportedException($"Parameter type 0x{type:X2} is not supported by the SQL Server stand-in.");
        }
        return new RpcValue(name, type, value);
    }

    private static object? Decode(byte type, byte[] data) => type switch
    {
        0xE7 or 0xEF or 0x63 => Encoding.Unicode.GetString(data),
        0xA7 or 0xAF or 0x23 => Encoding.GetEncoding(1252).GetString(data),
        _ => data,
    };

    private static byte[]? ReadShortData(TdsReader r)
    {
        ushort length = r.UInt16();
        return length == 0xFFFF ? null : r.Bytes(length);
    }

    private static byte[]? ReadPlp(TdsReader r)
    {
        if ((ulong)r.Int64() == ulong.MaxValue) return null;
        var data = new MemoryStream();
        int chunk;
        while ((chunk = r.Int32()) != 0)
        {
            data.Write(r.Bytes(chunk));
        }
        return data.ToArray();
    }

    private static object? ReadNullable(TdsReader r, byte type)
    {
        int length = r.Byte();
        if (length == 0) return null;
        return type switch
        {
            0x26 => length switch { 1 => r.Byte(), 2 => (short)r.UInt16(), 4 => (object)r.Int32(), _ => r.Int64() },
            0x68 => r.Byte() != 0,
            0x6D => length == 4 ? BitConverter.Int32BitsToSingle(r.Int32()) : (object)BitConverter.Int64BitsToDouble(r.Int64()),
            0x6E => ReadMoney(r, length),
            0x6F => ReadDateTime(r, length),
            _ => new Guid(r.Bytes(16)),
        };
    }

    private static decimal ReadMoney(TdsReader r, int length)
    {
        long units = length == 4 ? r.Int32() : ((long)r.Int32() << 32) | r.UInt32();
        return units / 10000m;
    }

    private static DateTime ReadDateTime(TdsReader r, int length)
    {
        var epoch = new DateTime(1900, 1, 1);
        if (length == 4)
        {
            return epoch.AddDays(r.UInt16()).AddMinutes(r.UInt16());
        }
        int days = r.Int32();
        uint ticks300 = r.UInt32();
        return epoch.AddDays(days).AddTicks((long)Math.Round(ticks300 * (TimeSpan.TicksPerSecond / 300.0)));
    }

    private static decimal ReadDecimal(TdsReader r, int length, byte scale)
    {
        bool negative = r.Byte() == 0;
        var bits = new byte[16];
        r.Bytes(length - 1).CopyTo(bits, 0);
        return new decimal(BitConverter.ToInt32(bits, 0), BitConverter.ToInt32(bits, 4), BitConverter.ToInt32(bits, 8), negative, scale);
    }

    private static object? ReadTimeFamily(TdsReader r, byte type, byte scale)
    {
        int length = r.Byte();
        if (length == 0) return null;
        int timeLength = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
        long time = ReadUInt(r, timeLength);
        for (int i = scale; i < 7; i++) time *= 10;
        if (type == 0x29) return new TimeSpan(time);
        var value = DateTime.MinValue.AddDays(ReadUInt(r, 3)).AddTicks(time);
        if (type == 0x2A) return value;
        short offset = (short)r.UInt16();
        return new DateTimeOffset(value, TimeSpan.Zero).ToOffset(TimeSpan.FromMinutes(offset));
    }

    private static long ReadUInt(TdsReader r, int count)
    {
        long value = 0;
        for (int i = 0; i < count; i++) value |= (long)r.Byte() << (8 * i);
        return value;
    }
}
