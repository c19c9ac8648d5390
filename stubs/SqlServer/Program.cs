// A stand-in for SQL Server, used because SQL Server can't be had on this machine: it speaks TDS
// to the site's SqlClient on 127.0.0.1 and hands every call (stored procedures, sp_executesql,
// SQL batches, transactions) on to MariaDB through MySqlConnector, one MariaDB connection per client connection.
// Usage: dotnet SqlServer.dll --port <tdsPort> --mariadb "<MySqlConnector connection string without Database>"
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn;

static class Program
{
    static int Main(string[] args)
    {
        int port = 0;
        string mariadb = null;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[++i]);
            else if (args[i] == "--mariadb") mariadb = args[++i];
        }
        if (port <= 0 || mariadb == null)
        {
            Console.Error.WriteLine("usage: SqlServer --port <tdsPort> --mariadb \"<MySqlConnector connection string without Database>\"");
            return 2;
        }
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, handing calls to MariaDB");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() => new Session(client, mariadb).Run()) { IsBackground = true }.Start();
        }
    }
}

sealed class Session(TcpClient client, string mariadb)
{
    const string ServerName = "SqlServerStandIn";
    static readonly ConcurrentDictionary<string, string[]> ProcParams = new();

    NetworkStream net;
    MySqlConnection db;
    string database = "";
    int packetSize = 4096;

    public void Run()
    {
        try
        {
            net = client.GetStream();
            var m = Tds.ReadMessage(net);
            if (m?.Type == Tds.PreLogin) { PreLogin(); m = Tds.ReadMessage(net); }
            // Only the TDS version, packet size and database name are read from the login. User
            // name and password are ignored, so any credentials are accepted. SQL Server rejects a
            // login it cannot authenticate.
            if (m?.Type != Tds.Login7 || !Login(m.Value.Data)) return;
            while ((m = Tds.ReadMessage(net)) != null)
            {
                var w = new TdsWriter(net, packetSize);
                if ((m.Value.Status & 0x18) != 0) ResetAck(w); // RESETCONNECTION / RESETCONNECTIONSKIPTRAN
                switch (m.Value.Type)
                {
                    case Tds.SqlBatch: Batch(w, m.Value.Data); break;
                    case Tds.Rpc: Rpc(w, m.Value.Data); break;
                    case Tds.TransactionManager: Transaction(w, m.Value.Data); break;
                    // Each request here runs to completion before the next message is read, so an
                    // attention is only acknowledged with DONE(ATTN). SQL Server also cancels the
                    // request still running.
                    case Tds.Attention: w.Done(Tds.TokDone, Tds.DoneAttn, 0, 0); break;
                    default:
                        w.Error(50000, $"TDS message type {m.Value.Type} is not handled by the SQL Server stand-in", ServerName, "");
                        w.Done(Tds.TokDone, Tds.DoneError, 0, 0);
                        break;
                }
                w.Flush(true);
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine($"session ended: {e}"); }
        finally
        {
            db?.Dispose();
            client.Dispose();
        }
    }

    void PreLogin()
    {
        // Options: VERSION (6 bytes), ENCRYPTION (ENCRYPT_NOT_SUP), INSTOPT, THREADID, MARS off; then data.
        byte[][] data = { new byte[] { 16, 0, 0x03, 0xE8, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, Array.Empty<byte>(), new byte[] { 0 } };
        var body = new MemoryStream();
        int offset = data.Length * 5 + 1;
        for (int i = 0; i < data.Length; i++)
        {
            body.WriteByte((byte)i);
            body.WriteByte((byte)(offset >> 8)); body.WriteByte((byte)offset);
            body.WriteByte((byte)(data[i].Length >> 8)); body.WriteByte((byte)data[i].Length);
            offset += data[i].Length;
        }
        body.WriteByte(0xFF);
        foreach (var d in data) body.Write(d);
        var w = new TdsWriter(net, packetSize);
        w.Raw(body.ToArray());
        w.Flush(true);
    }

    bool Login(byte[] login)
    {
        var r = new TdsReader(login);
        r.Pos = 4;
        uint version = r.U32();
        int requested = (int)r.U32();
        // Offsets/lengths start at byte 36: HostName, UserName, Password, AppName, ServerName,
        // Extension, CltIntName, Language, Database (the ninth pair, at byte 68).
        r.Pos = 68;
        int dbOffset = r.U16(), dbChars = r.U16();
        database = new TdsReader(login, dbOffset).Ucs2(dbChars);
        var w = new TdsWriter(net, packetSize);
        try
        {
            var csb = new MySqlConnectionStringBuilder(mariadb)
            {
                Database = database,
                TreatTinyAsBoolean = false,
                ConvertZeroDateTime = true,
                GuidFormat = MySqlGuidFormat.None,
            };
            db = new MySqlConnection(csb.ConnectionString);
            db.Open();
        }
        catch (Exception e)
        {
            w.Error(4060, $"Cannot open database \"{database}\" requested by the login. {e.Message}", ServerName, "");
            w.Done(Tds.TokDone, Tds.DoneError, 0, 0);
            w.Flush(true);
            return false;
        }
        if (version < 0x72000000 || version > 0x74000004) version = 0x74000004;
        int oldSize = packetSize;
        packetSize = requested <= 0 ? 4096 : Math.Clamp(requested, 512, 32767);

        w.EnvChange(1, database, "master");
        w.U8(0xE3); w.U16(1 + 1 + 5 + 1); w.U8(7); w.U8(5); w.Raw(Tds.Collation); w.U8(0); // SQL collation
        w.EnvChange(2, "us_english", "");
        const string prog = "Microsoft SQL Server";
        w.U8(0xAD); w.U16(1 + 4 + 1 + 2 * prog.Length + 4); w.U8(1);
        w.U8((int)(version >> 24)); w.U8((int)(version >> 16)); w.U8((int)(version >> 8)); w.U8((int)version);
        w.BVarChar(prog);
        w.U8(16); w.U8(0); w.U8(0x03); w.U8(0xE8);
        w.EnvChange(4, packetSize.ToString(), oldSize.ToString());
        w.Done(Tds.TokDone, 0, 0, 0);
        w.Flush(true);
        return true;
    }

    static void ResetAck(TdsWriter w) { w.U8(0xE3); w.U16(3); w.U8(18); w.U8(0); w.U8(0); }

    // ALL_HEADERS comes first in batch and RPC messages (TDS 7.2+): its total length includes itself.
    static int SkipAllHeaders(byte[] d) => d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;

    // Transaction manager requests (SqlConnection.BeginTransaction, Commit, Rollback): the same on
    // MariaDB's connection, answered with the ENVCHANGE that carries the transaction's descriptor.
    void Transaction(TdsWriter w, byte[] data)
    {
        int request = new TdsReader(data, SkipAllHeaders(data)).U16();
        // Only the request type is read. The isolation level and transaction name that a begin
        // request can carry have no effect here, and any other request type is answered with an
        // error.
        string sql = request switch { 5 => "START TRANSACTION", 7 => "COMMIT", 8 => "ROLLBACK", _ => null };
        if (sql == null)
        {
            w.Error(50000, $"Transaction manager request {request} is not handled by the SQL Server stand-in", ServerName, "");
            w.Done(Tds.TokDone, Tds.DoneError, 0, 0);
            return;
        }
        using (var c = new MySqlCommand(sql, db)) c.ExecuteNonQuery();
        // Every transaction gets this same descriptor. SQL Server hands out a distinct descriptor
        // for each transaction.
        byte[] descriptor = { 1, 0, 0, 0, 0, 0, 0, 0 };
        w.U8(0xE3); w.U16(1 + 1 + 8 + 1); w.U8((byte)(request == 5 ? 8 : request == 7 ? 9 : 10));
        if (request == 5) { w.U8(8); w.Raw(descriptor); w.U8(0); }
        else { w.U8(0); w.U8(8); w.Raw(descriptor); }
        w.Done(Tds.TokDone, 0, 0, 0);
    }

    void Batch(TdsWriter w, byte[] data)
    {
        int start = SkipAllHeaders(data);
        // Dropped SET statements have no effect. For example, after SET NOCOUNT ON the DONE tokens
        // still carry row counts, which SQL Server would leave out.
        string sql = StripSetOptions(Encoding.Unicode.GetString(data, start, data.Length - start));
        if (string.IsNullOrWhiteSpace(sql)) { w.Done(Tds.TokDone, 0, 0, 0); return; }
        Execute(w, new MySqlCommand(Rewrite(sql)), null, true);
    }

    void Rpc(TdsWriter w, byte[] data)
    {
        var r = new TdsReader(data, SkipAllHeaders(data));
        while (true)
        {
            int nameLen = r.U16();
            string name = nameLen != 0xFFFF ? r.Ucs2(nameLen) : r.U16() is var id && id == 10 ? "sp_executesql" : $"#{id}";
            r.U16(); // option flags
            var args = new List<(string Name, object Value)>();
            Exception bad = null;
            try
            {
                while (r.More && r.Data[r.Pos] != 0xFF) // 0xFF separates batched RPCs
                {
                    string pname = r.BVarChar();
                    // The status byte is skipped, so an output parameter is sent to MariaDB as a
                    // plain input. No value comes back for it, whereas SQL Server returns output
                    // values after the call.
                    r.U8(); // status flags (by-reference/output, default)
                    args.Add((pname.TrimStart('@'), r.TypedValue()));
                }
            }
            catch (Exception e) { bad = e; }
            if (bad != null)
            {
                w.Error(50000, bad.Message, ServerName, name);
                w.Done(Tds.TokDoneProc, Tds.DoneError, Tds.CmdExecute, 0);
                return; // the rest of the message can't be found without this parameter's length
            }
            bool last = !r.More;
            if (!last) r.U8(); // batch separator before the next RPC
            Call(w, name, args, last);
            if (last) return;
        }
    }

    void Call(TdsWriter w, string rawName, List<(string Name, object Value)> args, bool last)
    {
        string name = rawName.Split('.').Last().Trim('[', ']', '"', ' ');
        var cmd = new MySqlCommand();
        try
        {
            if (name.StartsWith('#'))
                throw new NotSupportedException($"RPC procedure id {name[1..]} is not handled by the SQL Server stand-in");
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                cmd.CommandText = Rewrite(args.Count > 0 ? Convert.ToString(args[0].Value) ?? "" : "");
                foreach (var (pname, value) in args.Skip(2))
                    cmd.Parameters.AddWithValue("@" + pname, value ?? DBNull.Value);
            }
            else
            {
                string[] declared = DeclaredParams(name);
                var passed = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (var (pname, value) in args) passed[pname] = value;
                // Passed parameters are matched to declared ones by name, ignoring case. A passed
                // name with no declared match is dropped, and a declared parameter not passed gets
                // NULL. SQL Server raises an error in both cases, unless the missing parameter has
                // a default.
                cmd.CommandText = $"CALL `{name.Replace("`", "``")}`({string.Join(", ", declared.Select(_ => "?"))})";
                foreach (var d in declared)
                    cmd.Parameters.Add(new MySqlParameter { Value = passed.TryGetValue(d, out var v) && v != null ? v : DBNull.Value });
            }
        }
        catch (Exception e)
        {
            w.Error(ErrorNumber(e), e.Message, ServerName, name);
            w.Done(Tds.TokDoneProc, Tds.DoneError | (last ? 0 : Tds.DoneMore), Tds.CmdExecute, 0);
            return;
        }
        Execute(w, cmd, name, last);
    }

    // The procedure's declared parameter names in order (information_schema.PARAMETERS), cached per database+proc.
    string[] DeclaredParams(string proc)
    {
        string key = database.ToLowerInvariant() + "." + proc.ToLowerInvariant();
        if (ProcParams.TryGetValue(key, out var cached)) return cached;
        EnsureOpen();
        var names = new List<string>();
        using (var q = new MySqlCommand(
            "SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() " +
            "AND SPECIFIC_NAME = @proc AND ROUTINE_TYPE = 'PROCEDURE' AND ORDINAL_POSITION > 0 ORDER BY ORDINAL_POSITION", db))
        {
            q.Parameters.AddWithValue("@proc", proc);
            using var rd = q.ExecuteReader();
            while (rd.Read()) names.Add(rd.GetString(0));
        }
        var result = names.ToArray();
        if (result.Length > 0) ProcParams[key] = result; // a missing proc is not cached; CALL reports it
        return result;
    }

    void EnsureOpen()
    {
        if (db.State == System.Data.ConnectionState.Open) return;
        db.Close();
        db.Open();
    }

    // Runs the command; every result set goes out as COLMETADATA + ROWs + DONE(INPROC), then the
    // closing DONE, or RETURNSTATUS + DONEPROC for a procedure call (proc != null).
    void Execute(TdsWriter w, MySqlCommand cmd, string proc, bool last)
    {
        bool inProc = proc != null, failed = false, anyResultSet = false;
        long affected = -1;
        MySqlDataReader rd = null;
        try
        {
            EnsureOpen();
            cmd.Connection = db;
            cmd.CommandTimeout = 0;
            rd = cmd.ExecuteReader();
            do
            {
                if (rd.FieldCount == 0) continue;
                anyResultSet = true;
                var cols = rd.GetColumnSchema().Select(c => MapColumn((MySqlDbColumn)c)).ToArray();
                w.U8(0x81); w.U16(cols.Length);
                foreach (var c in cols) c.WriteMetadata(w);
                long rows = 0;
                while (rd.Read())
                {
                    w.U8(0xD1);
                    for (int i = 0; i < cols.Length; i++) cols[i].WriteValue(w, rd.GetValue(i));
                    rows++;
                    w.Flush(false);
                }
                w.Done(inProc ? Tds.TokDoneInProc : Tds.TokDone, Tds.DoneMore | Tds.DoneCount, Tds.CmdSelect, rows);
            } while (rd.NextResult());
            affected = rd.RecordsAffected;
        }
        catch (Exception e)
        {
            failed = true;
            if (e is not MySqlException) Console.Error.WriteLine($"error running {cmd.CommandText}: {e}");
            w.Error(ErrorNumber(e), e.Message, ServerName, proc ?? "");
        }
        finally
        {
            try { rd?.Dispose(); } catch { }
            cmd.Dispose();
        }
        // A statement count (insert/update/delete) when there is one; SELECTs were counted above.
        bool count = !failed && affected >= 0 && !(anyResultSet && affected == 0);
        int more = last ? 0 : Tds.DoneMore, error = failed ? Tds.DoneError : 0;
        if (!inProc)
        {
            w.Done(Tds.TokDone, more | error | (count ? Tds.DoneCount : 0), count ? Tds.CmdInsert : 0, count ? affected : 0);
            return;
        }
        if (count) w.Done(Tds.TokDoneInProc, Tds.DoneMore | Tds.DoneCount, Tds.CmdInsert, affected);
        // The status is always 0, whatever the procedure does. SQL Server sends the procedure's
        // RETURN value here.
        w.U8(0x79); w.I32(0); // RETURNSTATUS
        w.Done(Tds.TokDoneProc, more | error, Tds.CmdExecute, 0);
    }

    /// <summary>
    /// Error numbers are MariaDB's, not SQL Server's. A duplicate key, for example, reports 1062
    /// rather than 2627 or 2601, so client code that tests SQL Server numbers sees other values.
    /// </summary>
    static int ErrorNumber(Exception e) =>
        e is MySqlException m && m.Number > 0 && m.Number != 1644 ? m.Number : 50000; // 1644: SIGNAL, like RAISERROR

    static TdsColumn MapColumn(MySqlDbColumn c)
    {
        var col = new TdsColumn { Name = c.ColumnName ?? "" };
        long size = c.ColumnSize ?? 0;
        switch (c.ProviderType)
        {
            case MySqlDbType.UByte: col.Type = 0x26; col.Size = 1; break;
            case MySqlDbType.Byte: case MySqlDbType.Int16: col.Type = 0x26; col.Size = 2; break;
            case MySqlDbType.UInt16: case MySqlDbType.Int24: case MySqlDbType.UInt24: case MySqlDbType.Int32: case MySqlDbType.Year:
                col.Type = 0x26; col.Size = 4; break;
            case MySqlDbType.UInt32: case MySqlDbType.Int64: col.Type = 0x26; col.Size = 8; break;
            case MySqlDbType.UInt64: col.Type = 0x6A; col.Precision = 20; col.Scale = 0; break;
            case MySqlDbType.Bool: col.Type = 0x68; col.Size = 1; break;
            case MySqlDbType.Bit:
                if (size == 1) { col.Type = 0x68; col.Size = 1; } else { col.Type = 0x26; col.Size = 8; }
                break;
            case MySqlDbType.Decimal: case MySqlDbType.NewDecimal:
            {
                int scale = Math.Clamp(c.NumericScale ?? 0, 0, 38);
                col.Type = 0x6A; col.Scale = (byte)scale;
                col.Precision = (byte)Math.Clamp(Math.Max(c.NumericPrecision ?? 38, scale), 1, 38);
                break;
            }
            case MySqlDbType.Float: col.Type = 0x6D; col.Size = 4; break;
            case MySqlDbType.Double: col.Type = 0x6D; col.Size = 8; break;
            case MySqlDbType.DateTime: case MySqlDbType.Timestamp: col.Type = 0x2A; break;
            case MySqlDbType.Date: case MySqlDbType.Newdate: col.Type = 0x28; break;
            case MySqlDbType.TinyBlob: case MySqlDbType.Blob: case MySqlDbType.MediumBlob: case MySqlDbType.LongBlob:
            case MySqlDbType.Binary: case MySqlDbType.VarBinary: case MySqlDbType.Geometry:
                col.Type = 0xA5; col.Size = size > 8000 ? 0xFFFF : 8000; break;
            default: col.Type = 0xE7; col.Size = size > 4000 ? 0xFFFF : 8000; break;
        }
        return col;
    }

    // T-SQL SET options MariaDB lacks; such statements are dropped (answered with a plain DONE).
    static readonly Regex SetOption = new(
        @"(?<=^|;|\s)\s*SET\s+(TEXTSIZE|ANSI_\w+|ARITHABORT|CONCAT_NULL_YIELDS_NULL|NUMERIC_ROUNDABORT|QUOTED_IDENTIFIER|NOCOUNT|XACT_ABORT|NO_BROWSETABLE|FMTONLY|DATEFIRST|DATEFORMAT|LANGUAGE|IMPLICIT_TRANSACTIONS|CURSOR_CLOSE_ON_COMMIT|DEADLOCK_PRIORITY|LOCK_TIMEOUT)\b(?!\s*=)[^;\r\n]*;?",
        RegexOptions.IgnoreCase);

    static string StripSetOptions(string sql) => SetOption.Replace(sql, "");

    static readonly Regex Literal = new(@"('(?:[^']|'')*')");
    static readonly Regex TopN = new(@"^\s*SELECT\s+(DISTINCT\s+)?TOP\s*\(?\s*(\d+)\s*\)?\s+(.*?)[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

    // Only what the two dialects spell differently, outside string literals: dbo., [name], GETDATE(),
    // ISNULL(, and the simple SELECT TOP n ... form. @name parameters stay as they are.
    static string Rewrite(string sql)
    {
        var parts = Literal.Split(sql);
        for (int i = 0; i < parts.Length; i += 2)
        {
            string p = parts[i];
            p = Regex.Replace(p, @"(\[dbo\]|\bdbo)\s*\.\s*", "", RegexOptions.IgnoreCase);
            p = Regex.Replace(p, @"\[([^\]\r\n]+)\]", "`$1`");
            p = Regex.Replace(p, @"\bGETDATE\s*\(\s*\)", "NOW()", RegexOptions.IgnoreCase);
            p = Regex.Replace(p, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            parts[i] = p;
        }
        sql = string.Concat(parts);
        var top = TopN.Match(sql);
        // Only a statement that is one simple SELECT TOP n as a whole is turned into LIMIT. A TOP
        // inside a subquery, or with PERCENT or WITH TIES, stays as written.
        if (top.Success && !Literal.Replace(top.Groups[3].Value, "''").Contains(';'))
            sql = $"SELECT {top.Groups[1].Value}{top.Groups[3].Value} LIMIT {top.Groups[2].Value}";
        return sql;
    }
}
