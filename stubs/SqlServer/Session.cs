// Stands in for Microsoft SQL Server: one client connection. PRELOGIN, LOGIN7, SQL batches,
// RPC (stored procedures by name and sp_executesql), attention and transaction requests are
// answered by running the matching statements on a MariaDB connection opened with the login's
// user, password and database.
using System.Buffers.Binary;
using System.Data;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn;

sealed class Session
{
    sealed class RpcParam { public string Name; public bool ByRef; public TypeInfo Type; public object Value; }
    sealed class Declared { public string Name; public bool IsOut; }
    sealed class TdsError : Exception { public int Number; public TdsError(int n, string m) : base(m) { Number = n; } }

    readonly TcpClient tcp; readonly Stream net; readonly TdsOut o; readonly string host; readonly int port;
    MySqlConnection db; string user = "", database = "";
    readonly Dictionary<string, List<Declared>> procs = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, bool> hasRewrite = new(StringComparer.OrdinalIgnoreCase);
    long transactionId;

    public Session(TcpClient client, ushort spid, string host, int port)
    {
        tcp = client; net = client.GetStream(); o = new TdsOut(net, spid); this.host = host; this.port = port;
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, payload) = ReadMessage();
                if (payload == null) return;
                switch (type)
                {
                    case 18: PreLogin(); break;
                    case 16: if (!Login(payload)) return; break;
                    case 1: Batch(payload); break;
                    case 3: Rpc(payload); break;
                    // Requests are handled one at a time, so attention only gets a DONE with the
                    // attention bit after the previous request has fully run. SQL Server instead
                    // cancels the request that is still running.
                    case 6: o.Done(0xFD, TdsOut.DoneAttn, 0, 0); break;
                    case 14: TransactionRequest(payload); break;
                    default: o.Done(0xFD, 0, 0, 0); break;
                }
                o.Flush();
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.WriteLine($"spid {o.Spid}: {e}"); }
        finally { db?.Dispose(); tcp.Dispose(); }
    }

    /// <summary>Reads one message (all packets up to END OF MESSAGE); null payload at end of stream.
    /// The header's reset-connection bits (0x08, 0x10) are ignored.</summary>
    (byte, byte[]) ReadMessage()
    {
        var body = new MemoryStream(); var head = new byte[8]; byte type = 0; bool first = true;
        while (true)
        {
            if (!ReadExactly(head, 8)) return (0, null);
            if (first) { type = head[0]; first = false; }
            int len = BinaryPrimitives.ReadUInt16BigEndian(head.AsSpan(2)) - 8;
            var chunk = new byte[Math.Max(len, 0)];
            if (!ReadExactly(chunk, chunk.Length)) return (0, null);
            body.Write(chunk);
            if ((head[1] & 0x01) != 0) return (type, body.ToArray());
        }
    }

    bool ReadExactly(byte[] b, int n)
    {
        for (int got = 0, r; got < n; got += r) if ((r = net.Read(b, got, n - got)) == 0) return false;
        return true;
    }

    // ---------------------------------------------------------------- login

    void PreLogin()
    {
        // Options: VERSION, ENCRYPTION (NOT_SUP: no TLS at all), INSTOPT, THREADID, MARS (off).
        var data = new byte[][] { new byte[] { 13, 0, 0x0F, 0xA1, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        int offset = data.Length * 5 + 1;
        for (int i = 0; i < data.Length; i++)
        {
            o.U8(i); o.U8(offset >> 8); o.U8(offset); o.U8(0); o.U8(data[i].Length);
            offset += data[i].Length;
        }
        o.U8(0xFF);
        foreach (var d in data) o.Bytes(d);
    }

    bool Login(byte[] p)
    {
        var r = new PayloadReader(p);
        int requested = BinaryPrimitives.ReadInt32LittleEndian(p.AsSpan(8));
        string Field(int at) { int off = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(at)), n = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(at + 2)); r.P = off; return r.Ucs2(n); }
        user = Field(40);
        int pwOff = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(44)), pwLen = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(46)) * 2;
        var pw = new byte[pwLen];
        for (int i = 0; i < pwLen; i++) { int b = p[pwOff + i] ^ 0xA5; pw[i] = (byte)((b << 4 | b >> 4) & 0xFF); }
        string password = Encoding.Unicode.GetString(pw);
        database = Field(68);

        var csb = new MySqlConnectionStringBuilder
        {
            Server = host, Port = (uint)port, UserID = user, Password = password, Database = database,
            AllowUserVariables = true, TreatTinyAsBoolean = false, GuidFormat = MySqlGuidFormat.None,
            ConvertZeroDateTime = true, SslMode = MySqlSslMode.Disabled, AllowPublicKeyRetrieval = true,
            DefaultCommandTimeout = 0, CharacterSet = "utf8mb4", Pooling = true,
        };
        try
        {
            db = new MySqlConnection(csb.ConnectionString);
            db.Open();
        }
        catch (Exception e)
        {
            Console.WriteLine($"spid {o.Spid}: login of '{user}' refused: {e.Message}");
            o.Error(18456, 1, 14, $"Login failed for user '{user}'.");
            o.Done(0xFD, TdsOut.DoneError, 0, 0);
            o.Flush();
            return false;
        }
        o.PacketSize = requested is >= 512 and <= 32767 ? requested : 4096;
        o.EnvChange(1, database == "" ? "master" : database, "master");
        o.EnvChangeBytes(7, TypeInfo.DefaultCollation, Array.Empty<byte>());
        o.LoginAck("Microsoft SQL Server");
        o.EnvChange(4, o.PacketSize.ToString(), "4096");
        o.Done(0xFD, 0, 0, 0);
        return true;
    }

    // ---------------------------------------------------------------- SQL batch

    // T-SQL session options MariaDB does not know; leading ones are answered without running them.
    static readonly Regex SessionSet = new(@"^\s*SET\s+(TEXTSIZE|ANSI_\w+|QUOTED_IDENTIFIER|ARITH\w+|CONCAT_NULL_YIELDS_NULL|NOCOUNT|DATEFORMAT|DATEFIRST|LANGUAGE|XACT_ABORT|IMPLICIT_TRANSACTIONS|CURSOR_CLOSE_ON_COMMIT|LOCK_TIMEOUT|DEADLOCK_PRIORITY|NUMERIC_ROUNDABORT|FMTONLY|ROWCOUNT|NO_BROWSETABLE|TRANSACTION\s+ISOLATION\s+LEVEL)\b[^;\r\n]*(;|\r?\n|$)", RegexOptions.IgnoreCase);

    void Batch(byte[] p)
    {
        int skip = p.Length >= 4 ? BinaryPrimitives.ReadInt32LittleEndian(p) : 0;
        if (skip < 4 || skip > p.Length) skip = 0;  // no ALL_HEADERS
        string text = Encoding.Unicode.GetString(p, skip, (p.Length - skip) & ~1);
        // This stub discards leading SET options such as NOCOUNT, ROWCOUNT or XACT_ABORT without
        // any effect. SQL Server applies them to the session.
        for (Match m; (m = SessionSet.Match(text)).Success && m.Length > 0;) text = text[m.Length..];
        if (text.Trim().Length == 0) { o.Done(0xFD, 0, 0, 0); return; }
        try
        {
            using var cmd = new MySqlCommand(Rewrite(text), db);
            using var reader = cmd.ExecuteReader();
            long affected = Relay(reader, 0xFD);
            // The count always carries the INSERT command code, whatever statement ran. SQL Server
            // reports the command that actually ran.
            o.Done(0xFD, affected >= 0 ? TdsOut.DoneCount : 0, TdsOut.CmdInsert, affected);
        }
        catch (Exception e) { Fail(e, 0xFD); }
    }

    /// <summary>Sends every result set of the reader; returns MariaDB's affected-row count.</summary>
    long Relay(MySqlDataReader reader, byte doneToken)
    {
        do
        {
            if (reader.FieldCount == 0) continue;
            var schema = reader.GetColumnSchema();
            var cols = schema.Select(c => (c.ColumnName, MapColumn((MySqlDbColumn)c))).ToList();
            o.ColMetadata(cols);
            long rows = 0;
            while (reader.Read())
            {
                o.U8(0xD1);
                for (int i = 0; i < cols.Count; i++)
                {
                    object v;
                    try { v = reader.GetValue(i); }
                    catch (OverflowException) { v = reader.GetMySqlDecimal(i).ToString(); }
                    cols[i].Item2.WriteValue(o, v);
                }
                rows++;
                o.MaybeFlush();
            }
            o.Done(doneToken, TdsOut.DoneMore | TdsOut.DoneCount, TdsOut.CmdSelect, rows);
        } while (reader.NextResult());
        return reader.RecordsAffected;
    }

    static TypeInfo MapColumn(MySqlDbColumn c)
    {
        long size = c.ColumnSize ?? long.MaxValue;
        switch (c.ProviderType)
        {
            case MySqlDbType.Int16: case MySqlDbType.Int24: case MySqlDbType.Int32: case MySqlDbType.Byte:
            case MySqlDbType.UByte: case MySqlDbType.UInt16: case MySqlDbType.UInt24: case MySqlDbType.Year:
            case MySqlDbType.Null:
                return TypeInfo.Int(4);
            case MySqlDbType.Int64: case MySqlDbType.UInt32: case MySqlDbType.UInt64:
                return TypeInfo.Int(8);
            case MySqlDbType.Bool: return TypeInfo.Bit();
            case MySqlDbType.Bit: return size == 1 ? TypeInfo.Bit() : TypeInfo.Int(8);
            case MySqlDbType.Float: case MySqlDbType.Double: return TypeInfo.Float();
            case MySqlDbType.Decimal: case MySqlDbType.NewDecimal:
                int prec = Math.Clamp(c.NumericPrecision ?? 18, 1, 38);
                return TypeInfo.Decimal(prec, Math.Clamp(c.NumericScale ?? 0, 0, prec));
            case MySqlDbType.DateTime: case MySqlDbType.Date: case MySqlDbType.Timestamp: case MySqlDbType.Newdate:
                return TypeInfo.DateTime();
            case MySqlDbType.Blob: case MySqlDbType.TinyBlob: case MySqlDbType.MediumBlob: case MySqlDbType.LongBlob:
            case MySqlDbType.Binary: case MySqlDbType.VarBinary: case MySqlDbType.Geometry:
                return TypeInfo.VarBinary(size > 8000);
            default:
                return TypeInfo.NVarChar(size > 4000);
        }
    }

    /// <summary>Passes T-SQL through the database's tsql_rewrite function when it has one.</summary>
    string Rewrite(string sql)
    {
        string key = db.Database ?? "";
        if (hasRewrite.TryGetValue(key, out var has) && !has) return sql;
        try
        {
            using var cmd = new MySqlCommand("SELECT tsql_rewrite(@s)", db);
            cmd.Parameters.AddWithValue("@s", sql);
            var v = cmd.ExecuteScalar();
            hasRewrite[key] = true;
            return v is DBNull or null ? sql : TypeInfo.ToText(v);
        }
        catch (MySqlException e) when (e.Number is 1305 or 1370)
        {
            hasRewrite[key] = false;
            return sql;
        }
    }

    void Fail(Exception e, byte doneToken, int more = 0)
    {
        int number = e switch { MySqlException m when m.Number > 0 => m.Number, TdsError t => t.Number, _ => 50000 };
        if (e is not MySqlException and not TdsError) Console.WriteLine($"spid {o.Spid}: {e}");
        // Database failures keep MariaDB's error number, and other failures get 50000. State and
        // severity are always 1 and 16. SQL Server sends its own error numbers with varying state
        // and severity.
        o.Error(number, 1, 16, e.Message);
        o.Done(doneToken, TdsOut.DoneError | more, 0, 0);
        if (db.State != ConnectionState.Open) { try { db.Close(); db.Open(); } catch { } }
    }

    // ---------------------------------------------------------------- RPC

    void Rpc(byte[] p)
    {
        var r = new PayloadReader(p);
        int skip = BinaryPrimitives.ReadInt32LittleEndian(p);
        r.P = skip >= 4 && skip <= p.Length ? skip : 0;
        while (r.More)
        {
            string name = null; int procId = 0;
            var ps = new List<RpcParam>();
            Exception parseError = null;
            try
            {
                int nl = r.U16();
                if (nl == 0xFFFF) procId = r.U16(); else name = r.Ucs2(nl);
                r.U16(); // option flags
                while (r.More && r.B[r.P] != 0xFF && r.B[r.P] != 0x80)
                {
                    var prm = new RpcParam { Name = r.BVarChar() };
                    prm.ByRef = (r.U8() & 0x01) != 0;
                    prm.Type = TypeInfo.Read(r);
                    prm.Value = prm.Type.ReadValue(r);
                    ps.Add(prm);
                }
            }
            catch (Exception e) { parseError = e; r.P = p.Length; }
            if (r.More) r.P++; // batch separator
            int more = r.More ? TdsOut.DoneMore : 0;
            try
            {
                if (parseError != null) throw parseError;
                long affected = procId == 10 || string.Equals(CleanName(name), "sp_executesql", StringComparison.OrdinalIgnoreCase)
                    ? ExecuteSql(ps) : ExecuteProc(CleanName(name ?? $"proc{procId}"), ps);
                // The return status is always 0, unlike SQL Server, which sends the procedure's
                // RETURN value.
                o.ReturnStatus(0);
                o.Done(0xFE, more | (affected >= 0 ? TdsOut.DoneCount : 0), TdsOut.CmdExec, affected);
            }
            catch (Exception e) { Fail(e, 0xFE, more); }
        }
    }

    static string CleanName(string name)
    {
        if (name == null) return "";
        var part = name.Split('.')[^1].Trim().Trim('[', ']', '"', '`');
        int semi = part.IndexOf(';');
        return semi >= 0 ? part[..semi] : part;
    }

    static object ToMySql(object v) => v switch { TimeSpan t => t, Guid g => g.ToString(), _ => v };

    long ExecuteProc(string proc, List<RpcParam> ps)
    {
        var decl = Declaration(proc);
        if (decl == null)
        {
            // Unknown procedure: let MariaDB say so in its own words.
            using var missing = new MySqlCommand($"CALL `{proc.Replace("`", "``")}`()", db);
            missing.ExecuteNonQuery();
            throw new TdsError(2812, $"Could not find stored procedure '{proc}'.");
        }
        var bound = new RpcParam[decl.Count];
        for (int i = 0; i < ps.Count; i++)
        {
            string n = ps[i].Name.TrimStart('@');
            int at = n == "" ? i : decl.FindIndex(d => d.Name.Equals(n, StringComparison.OrdinalIgnoreCase));
            if (at < 0 || at >= decl.Count) throw new TdsError(8144, $"Procedure or function {proc} has too many arguments specified.");
            bound[at] = ps[i];
        }

        using var call = new MySqlCommand { Connection = db };
        using var set = new MySqlCommand { Connection = db };
        var args = new List<string>(); var sets = new List<string>(); var outVars = new List<string>();
        for (int i = 0; i < decl.Count; i++)
        {
            var sent = bound[i];
            // A declared parameter that the client did not send is passed as NULL here. SQL Server
            // rejects the call with error 201 when that parameter has no default.
            bool hasValue = sent != null && sent.Value is not DBNull;
            if (!decl[i].IsOut)
            {
                args.Add(hasValue ? $"@v{i}" : "NULL");
                if (hasValue) call.Parameters.AddWithValue($"@v{i}", ToMySql(sent.Value));
                continue;
            }
            string uv = $"@__p{i}";
            sets.Add($"{uv} = " + (hasValue ? $"@v{i}" : "NULL"));
            if (hasValue) set.Parameters.AddWithValue($"@v{i}", ToMySql(sent.Value));
            args.Add(uv); outVars.Add(uv);
        }
        if (sets.Count > 0) { set.CommandText = "SET " + string.Join(", ", sets); set.ExecuteNonQuery(); }
        call.CommandText = $"CALL `{proc.Replace("`", "``")}`({string.Join(", ", args)})";
        long affected;
        try
        {
            using var reader = call.ExecuteReader();
            affected = Relay(reader, 0xFF);
        }
        catch (MySqlException e) when (e.Number == 1318 && procs.Remove(proc))
        {
            return ExecuteProc(proc, ps); // the procedure was redefined since it was looked up
        }

        var outValues = new Dictionary<string, object>();
        if (outVars.Count > 0)
        {
            using var sel = new MySqlCommand("SELECT " + string.Join(", ", outVars), db);
            using var reader = sel.ExecuteReader();
            reader.Read();
            for (int i = 0; i < outVars.Count; i++) outValues[outVars[i]] = reader.GetValue(i);
        }
        for (int i = 0; i < ps.Count; i++)
        {
            if (!ps[i].ByRef) continue;
            int at = Array.IndexOf(bound, ps[i]);
            object v = decl[at].IsOut ? outValues[$"@__p{at}"] : ps[i].Value;
            o.ReturnValue(i, ps[i].Name, ps[i].Type, v);
        }
        return affected;
    }

    /// <summary>The procedure's declared parameters in order, or null if it does not exist.</summary>
    List<Declared> Declaration(string proc)
    {
        if (procs.TryGetValue(proc, out var known)) return known;
        using var cmd = new MySqlCommand(
            "SELECT p.ORDINAL_POSITION, p.PARAMETER_NAME, p.PARAMETER_MODE FROM information_schema.ROUTINES r " +
            "LEFT JOIN information_schema.PARAMETERS p ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.SPECIFIC_NAME " +
            "AND p.ROUTINE_TYPE = 'PROCEDURE' AND p.ORDINAL_POSITION > 0 " +
            "WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_NAME = @n AND r.ROUTINE_TYPE = 'PROCEDURE' ORDER BY p.ORDINAL_POSITION", db);
        cmd.Parameters.AddWithValue("@n", proc);
        List<Declared> list = null;
        using (var reader = cmd.ExecuteReader())
            while (reader.Read())
            {
                list ??= new List<Declared>();
                if (!reader.IsDBNull(0))
                    list.Add(new Declared { Name = reader.GetString(1), IsOut = reader.GetString(2) != "IN" });
            }
        if (list != null) procs[proc] = list;
        return list;
    }

    /// <summary>sp_executesql: @stmt, @params, then the values, which become MariaDB user variables
    /// of the same names; the statement runs through tsql_rewrite.</summary>
    long ExecuteSql(List<RpcParam> ps)
    {
        if (ps.Count == 0 || ps[0].Value is DBNull) throw new TdsError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
        string stmt = TypeInfo.ToText(ps[0].Value);
        int first = ps.Count > 1 && (ps[1].Name == "" || ps[1].Name.Equals("@params", StringComparison.OrdinalIgnoreCase)) ? 2 : 1;
        string Var(RpcParam prm) => "@`" + prm.Name.TrimStart('@').Replace("`", "``") + "`";
        if (ps.Count > first)
        {
            using var set = new MySqlCommand { Connection = db };
            var sets = new List<string>();
            for (int i = first; i < ps.Count; i++)
            {
                if (ps[i].Value is DBNull) { sets.Add(Var(ps[i]) + " = NULL"); continue; }
                sets.Add($"{Var(ps[i])} = @v{i}");
                set.Parameters.AddWithValue($"@v{i}", ToMySql(ps[i].Value));
            }
            set.CommandText = "SET " + string.Join(", ", sets);
            set.ExecuteNonQuery();
        }
        long affected;
        using (var cmd = new MySqlCommand(Rewrite(stmt), db))
        using (var reader = cmd.ExecuteReader())
            affected = Relay(reader, 0xFF);

        var outs = Enumerable.Range(first, ps.Count - first).Where(i => ps[i].ByRef).ToList();
        if (outs.Count > 0)
        {
            using var sel = new MySqlCommand("SELECT " + string.Join(", ", outs.Select(i => Var(ps[i]))), db);
            using var reader = sel.ExecuteReader();
            reader.Read();
            for (int k = 0; k < outs.Count; k++) o.ReturnValue(outs[k], ps[outs[k]].Name, ps[outs[k]].Type, reader.GetValue(k));
        }
        return affected;
    }

    // ---------------------------------------------------------------- transactions

    void Exec(string sql) { using var cmd = new MySqlCommand(sql, db); cmd.ExecuteNonQuery(); }

    void TransactionRequest(byte[] p)
    {
        int skip = BinaryPrimitives.ReadInt32LittleEndian(p);
        int request = p.Length >= skip + 2 ? BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(skip)) : 0;
        var descriptor = BitConverter.GetBytes(transactionId);
        try
        {
            // Request types other than begin, commit and rollback, such as saving a transaction,
            // get a DONE and no action here. SQL Server carries them out.
            switch (request)
            {
                // The isolation level and transaction name carried in the begin request are
                // ignored, unlike SQL Server, which applies them.
                case 5: // begin
                    Exec("START TRANSACTION");
                    descriptor = BitConverter.GetBytes(++transactionId);
                    o.EnvChangeBytes(8, descriptor, Array.Empty<byte>());
                    break;
                case 7: // commit
                    Exec("COMMIT");
                    o.EnvChangeBytes(9, Array.Empty<byte>(), descriptor);
                    break;
                case 8: // rollback
                    Exec("ROLLBACK");
                    o.EnvChangeBytes(10, Array.Empty<byte>(), descriptor);
                    break;
            }
            o.Done(0xFD, 0, 0, 0);
        }
        catch (Exception e) { Fail(e, 0xFD); }
    }
}
