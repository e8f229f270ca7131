// Stand-in for SQL Server, which cannot run here. It listens on 127.0.0.1:1433 and speaks as much of TDS 7.4 as System.Data.SqlClient uses for the grade
// report: PRELOGIN (no encryption), LOGIN7, SQL batches and RPC sp_executesql. It runs no SQL of
// its own: every statement goes to PostgreSQL through Npgsql, on the database named by the login.
//   exec NAME v1, v2, ..., @a output, @b output, ...  ->  SELECT * FROM NAME($1, $2, ...)
// with the literal values as parameters; the columns of the first row come back, in order, as the
// listed output parameters, each typed as the client declared it. Any other statement runs as it
// is and its rows come back as a result set. A PostgreSQL error comes back as a TDS error.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
var listener = new TcpListener(IPAddress.Loopback, 1433);
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:1433");
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new TdsSession(client).Run()) { IsBackground = true }.Start();
}

/// <summary>One client connection: reads TDS messages and answers them.</summary>
class TdsSession
{
    // Chinese_PRC_CI_AS: LCID 0x0804 (code page 936), case, kana and width insensitive.
    static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    internal static readonly Encoding VarcharEncoding = Encoding.GetEncoding(936);
    internal const byte INTN = 0x26, BIGVARCHR = 0xA7, NVARCHAR = 0xE7;

    readonly NetworkStream stream;
    NpgsqlConnection? pg;
    byte packetId;

    public TdsSession(TcpClient client) { stream = client.GetStream(); }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, data) = ReadMessage();
                var reply = new Tokens();
                switch (type)
                {
                    case 0x12: PreLogin(reply); Send(reply, 0x04); continue;
                    case 0x10: Login(data, reply); break;
                    case 0x01: Batch(data, reply); break;
                    case 0x03: Rpc(data, reply); break;
                    case 0x06: reply.Done(0xFD, 0x20, 0, 0); break;
                    default: throw new IOException("unsupported TDS packet type " + type);
                }
                Send(reply, 0x04);
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException) { }
        finally { pg?.Dispose(); stream.Dispose(); }
    }

    (byte, byte[]) ReadMessage()
    {
        var data = new MemoryStream();
        byte type;
        byte[] header = new byte[8];
        do
        {
            stream.ReadExactly(header);
            type = header[0];
            byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
            stream.ReadExactly(body);
            data.Write(body);
        } while ((header[1] & 0x01) == 0);
        return (type, data.ToArray());
    }

    void Send(Tokens reply, byte type)
    {
        byte[] all = reply.ToArray();
        // Replies are always split into packets of at most 4096 bytes, and no packet size change
        // is announced at login, whatever size the client asked for.
        const int max = 4096 - 8;
        for (int at = 0; at == 0 || at < all.Length; at += max)
        {
            int len = Math.Min(max, all.Length - at);
            bool last = at + len >= all.Length;
            stream.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)((len + 8) >> 8), (byte)(len + 8), 0, 0, packetId++, 0 });
            stream.Write(all, at, len);
        }
    }

    static void PreLogin(Tokens reply)
    {
        // VERSION (6 bytes at 11) and ENCRYPTION (1 byte at 17: not supported), then the terminator.
        reply.Bytes(0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF);
        reply.Bytes(11, 0, 0, 0, 0, 0, 0x02);
    }

    void Login(byte[] data, Tokens reply)
    {
        // Only the database name is taken from LOGIN7. The user name and password are ignored, and
        // PostgreSQL is reached as the operating system user over its local socket, so any login
        // succeeds when that database opens.
        int offset = BitConverter.ToUInt16(data, 68), chars = BitConverter.ToUInt16(data, 70);
        string database = Encoding.Unicode.GetString(data, offset, chars * 2);
        pg = new NpgsqlConnection("Host=/var/run/postgresql;Username=" + Environment.UserName + ";Database=" + database);
        try { pg.Open(); }
        catch (NpgsqlException e)
        {
            reply.Error(4060, "Cannot open database \"" + database + "\": " + e.Message);
            reply.Done(0xFD, 0x02, 0, 0);
            return;
        }
        reply.EnvChange(1, Encoding.Unicode.GetBytes(database), true);
        reply.EnvChange(7, Collation, false);
        var ack = new Tokens();
        ack.Bytes(0x01, 0x74, 0x00, 0x00, 0x04);
        ack.BVarChar("Microsoft SQL Server");
        ack.Bytes(11, 0, 0, 0);
        reply.Token(0xAD, ack);
        reply.Done(0xFD, 0, 0, 0);
    }

    static string SqlText(byte[] data, out int at)
    {
        at = BitConverter.ToInt32(data, 0); // ALL_HEADERS
        return Encoding.Unicode.GetString(data, at, data.Length - at);
    }

    void Batch(byte[] data, Tokens reply)
    {
        Execute(SqlText(data, out _), new List<RpcParam>(), reply, 0xFD);
    }

    void Rpc(byte[] data, Tokens reply)
    {
        var r = new Reader(data, BitConverter.ToInt32(data, 0));
        ushort nameLength = r.UShort();
        // Only sp_executesql named by its procedure id is accepted. A procedure name or any other
        // id throws an IOException, which closes the connection instead of sending a TDS error.
        if (nameLength != 0xFFFF || r.UShort() != 10)
            throw new IOException("only sp_executesql is supported");
        r.UShort(); // option flags
        var parameters = new List<RpcParam>();
        while (r.More)
            parameters.Add(r.Param());
        Execute((string)parameters[0].Value!, parameters, reply, 0xFE);
    }

    void Execute(string sql, List<RpcParam> parameters, Tokens reply, byte done)
    {
        var exec = Regex.Match(sql, @"^\s*exec(?:ute)?\s+(\w+)\s*(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        try
        {
            if (exec.Success)
                Procedure(exec.Groups[1].Value, exec.Groups[2].Value, parameters, reply);
            else
                Query(sql, reply, done);
            if (done == 0xFE)
                reply.Bytes(0x79, 0, 0, 0, 0); // RETURNSTATUS 0
            foreach (var p in parameters.Where(p => p.ReturnValue != null))
                reply.Bytes(p.ReturnValue!);
            reply.Done(done, 0, 0, 0);
        }
        catch (PostgresException e)
        {
            // Every PostgreSQL error comes back as number 50000 with state 1 and class 16, so the
            // client never sees SQL Server's own error numbers.
            reply.Error(50000, e.MessageText);
            reply.Done(done, 0x02, 0, 0);
        }
    }

    void Procedure(string name, string argumentText, List<RpcParam> parameters, Tokens reply)
    {
        var values = new List<object>();
        var outputs = new List<string>();
        foreach (string raw in SplitArguments(argumentText))
        {
            var output = Regex.Match(raw, @"^(@\w+)\s+out(?:put)?$", RegexOptions.IgnoreCase);
            if (output.Success)
                outputs.Add(output.Groups[1].Value);
            else
                values.Add(Literal(raw));
        }
        var cmd = new NpgsqlCommand("SELECT * FROM " + name + "(" + string.Join(", ", values.Select((_, i) => "$" + (i + 1))) + ")", pg);
        foreach (var v in values)
            cmd.Parameters.Add(new NpgsqlParameter { Value = v });
        object[] row = new object[0];
        // Only the first row is read for output parameters. Any further rows are dropped, and an
        // output with no matching column gets NULL.
        using (var reader = cmd.ExecuteReader())
            if (reader.Read())
            {
                row = new object[reader.FieldCount];
                reader.GetValues(row);
            }
        for (int i = 0; i < outputs.Count; i++)
        {
            int ordinal = parameters.FindIndex(p => string.Equals(p.Name, outputs[i], StringComparison.OrdinalIgnoreCase));
            if (ordinal < 0)
                throw new IOException("no parameter " + outputs[i]);
            var p = parameters[ordinal];
            var token = new Tokens();
            token.Bytes(0xAC, (byte)ordinal, (byte)(ordinal >> 8));
            token.BVarChar(p.Name);
            token.Bytes(0x01, 0, 0, 0, 0, 0, 0);
            token.Bytes(p.TypeInfo);
            token.Value(p.Type, p.MaxLength, i < row.Length ? row[i] : DBNull.Value);
            p.ReturnValue = token.ToArray();
        }
    }

    static IEnumerable<string> SplitArguments(string text)
    {
        foreach (Match m in Regex.Matches(text, @"\s*((?:N?'(?:[^']|'')*'|[^,])+?)\s*(?:,|$)"))
            if (m.Groups[1].Value.Length > 0)
                yield return m.Groups[1].Value;
    }

    static object Literal(string text)
    {
        var quoted = Regex.Match(text, @"^N?'((?:[^']|'')*)'$", RegexOptions.Singleline);
        if (quoted.Success)
            return quoted.Groups[1].Value.Replace("''", "'");
        return int.TryParse(text, out int i) ? i : text;
    }

    void Query(string sql, Tokens reply, byte done)
    {
        using var cmd = new NpgsqlCommand(sql, pg);
        using var reader = cmd.ExecuteReader();
        if (reader.FieldCount == 0)
            return;
        var types = new (byte type, int max)[reader.FieldCount];
        reply.Bytes(0x81, (byte)reader.FieldCount, (byte)(reader.FieldCount >> 8));
        for (int c = 0; c < reader.FieldCount; c++)
        {
            Type t = reader.GetFieldType(c);
            // Column types are reduced to INTN for int and short, and to NVARCHAR of 8000 bytes
            // for everything else, so dates, decimals and other types reach the client as text.
            types[c] = t == typeof(int) ? (INTN, 4) : t == typeof(short) ? (INTN, 2) : (NVARCHAR, 8000);
            reply.Bytes(0, 0, 0, 0, 0x09, 0x00); // user type, flags: nullable, updatable unknown
            reply.Bytes(types[c].type);
            if (types[c].type == INTN)
                reply.Bytes((byte)types[c].max);
            else
                reply.Bytes(0x40, 0x1F).Bytes(Collation);
            reply.BVarChar(reader.GetName(c));
        }
        long rows = 0;
        while (reader.Read())
        {
            reply.Bytes(0xD1);
            for (int c = 0; c < reader.FieldCount; c++)
                reply.Value(types[c].type, types[c].max, reader.GetValue(c));
            rows++;
        }
        reply.Done(done == 0xFE ? (byte)0xFF : (byte)0xFD, 0x11, 0xC1, rows); // DONE_COUNT | DONE_MORE
    }
}

/// <summary>One parameter of an RPC request, with its TYPE_INFO kept to type the answer.</summary>
class RpcParam
{
    public string Name = "";
    public byte Type;
    public int MaxLength;
    public byte[] TypeInfo = new byte[0];
    public object? Value;
    public byte[]? ReturnValue;
}

/// <summary>Reads the parts of a request.</summary>
class Reader(byte[] data, int at)
{
    public bool More => at < data.Length;
    public byte Byte() => data[at++];
    public ushort UShort() { at += 2; return BitConverter.ToUInt16(data, at - 2); }
    byte[] Take(int n) { at += n; return data[(at - n)..at]; }

    public RpcParam Param()
    {
        var p = new RpcParam();
        p.Name = Encoding.Unicode.GetString(Take(Byte() * 2));
        Byte(); // status flags
        int start = at;
        p.Type = Byte();
        switch (p.Type)
        {
            case TdsSession.INTN: p.MaxLength = Byte(); break;
            case TdsSession.BIGVARCHR: case TdsSession.NVARCHAR: p.MaxLength = UShort(); Take(5); break;
            default: throw new IOException("unsupported parameter type " + p.Type);
        }
        p.TypeInfo = data[start..at];
        if (p.Type == TdsSession.INTN)
        {
            int len = Byte();
            p.Value = len == 0 ? null : BitConverter.ToInt64(Take(len).Concat(new byte[8]).ToArray(), 0);
        }
        else
        {
            int len = UShort();
            p.Value = len == 0xFFFF ? null : Decode(p.Type, Take(len));
        }
        return p;
    }

    static string Decode(byte type, byte[] bytes) =>
        (type == TdsSession.NVARCHAR ? Encoding.Unicode : TdsSession.VarcharEncoding).GetString(bytes);
}

/// <summary>Builds a token stream.</summary>
class Tokens
{
    readonly MemoryStream buffer = new MemoryStream();

    public Tokens Bytes(params byte[] bytes) { buffer.Write(bytes); return this; }
    public byte[] ToArray() => buffer.ToArray();

    public void BVarChar(string s) { Bytes((byte)s.Length).Bytes(Encoding.Unicode.GetBytes(s)); }
    void UsVarChar(string s) { Bytes((byte)s.Length, (byte)(s.Length >> 8)).Bytes(Encoding.Unicode.GetBytes(s)); }

    public void Token(byte type, Tokens body)
    {
        byte[] b = body.ToArray();
        Bytes(type, (byte)b.Length, (byte)(b.Length >> 8)).Bytes(b);
    }

    public void EnvChange(byte type, byte[] value, bool unicode)
    {
        var body = new Tokens().Bytes(type, (byte)(unicode ? value.Length / 2 : value.Length)).Bytes(value).Bytes(0);
        Token(0xE3, body);
    }

    public void Done(byte token, ushort status, ushort command, long rows)
    {
        Bytes(token, (byte)status, (byte)(status >> 8), (byte)command, (byte)(command >> 8)).Bytes(BitConverter.GetBytes(rows));
    }

    public void Error(int number, string message)
    {
        var body = new Tokens().Bytes(BitConverter.GetBytes(number)).Bytes(1, 16);
        body.UsVarChar(message);
        body.BVarChar("GRADE_SYS");
        body.BVarChar("");
        body.Bytes(BitConverter.GetBytes(1));
        Token(0xAA, body);
    }

    /// <summary>A value of the given TDS type: INTN of 1, 2, 4 or 8 bytes, or a (N)VARCHAR cut to its length.</summary>
    public void Value(byte type, int max, object value)
    {
        if (value == null || value is DBNull)
        {
            if (type == TdsSession.INTN) Bytes(0); else Bytes(0xFF, 0xFF);
            return;
        }
        if (type == TdsSession.INTN)
        {
            Bytes((byte)max).Bytes(BitConverter.GetBytes(Convert.ToInt64(value))[..max]);
            return;
        }
        byte[] text = (type == TdsSession.NVARCHAR ? Encoding.Unicode : TdsSession.VarcharEncoding).GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)!);
        int len = Math.Min(text.Length, max);
        if (type == TdsSession.NVARCHAR) len &= ~1;
        Bytes((byte)len, (byte)(len >> 8)).Bytes(text[..len]);
    }
}
