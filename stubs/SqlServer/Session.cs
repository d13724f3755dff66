// Stand-in for Microsoft SQL Server used to run the program on Linux.
// One client connection: login, SQL batches and sp_executesql RPCs, T-SQL to SQLite translation, results.
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

sealed class Session
{
    readonly Server srv; readonly TcpClient client; readonly int spid;
    public Thread Thread;
    TdsStream io; TokenWriter tw; bool rpc;
    string loginDb = "master", curDb = "master";
    SqliteConnection conn; string connDb; bool catAttached;
    readonly Dictionary<string, object> prms = new(StringComparer.OrdinalIgnoreCase);
    static readonly StringComparison IC = StringComparison.OrdinalIgnoreCase;

    public Session(Server srv, TcpClient client, int spid) { this.srv = srv; this.client = client; this.spid = spid; }

    public void Kill()
    {
        try { client.Client.Shutdown(SocketShutdown.Both); } catch { }
        try { client.Close(); } catch { }
    }

    public void Run()
    {
        try
        {
            io = new TdsStream(client.GetStream());
            if (!Login()) return;
            while (true)
            {
                var m = io.ReadMessage();
                if (m == null) break;
                var (type, reset, data) = m.Value;
                // A reset request only sets the database back to the login database, while SQL
                // Server also resets the rest of the session state.
                if (reset) curDb = loginDb;
                tw = new TokenWriter();
                switch (type)
                {
                    case 0x01: Batch(data); break;
                    case 0x03: Rpc(data); break;
                    case 0x06: tw.Done(0xFD, 0x20, 0, 0); break;
                    // A transaction manager request only gets a plain DONE reply, so no
                    // transaction is begun, committed or rolled back, unlike SQL Server.
                    case 0x0E: tw.Done(0xFD, 0, 0, 0); break;
                    // Request types other than SQL batch, RPC, attention and transaction manager
                    // get error 50000 here, while SQL Server also accepts others, such as bulk
                    // load.
                    default: tw.Error(50000, $"Request type 0x{type:X2} is not supported by this stand-in."); tw.Done(0xFD, 2, 0, 0); break;
                }
                // The SQLite connection is closed after every request, so nothing scoped to a
                // session outlives one request, unlike a SQL Server session.
                CloseConn();
                io.WriteMessage(0x04, tw.Ms.ToArray());
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("session error: " + e); }
        finally
        {
            CloseConn();
            try { client.Close(); } catch { }
            srv.Ended(this);
        }
    }

    bool Login()
    {
        while (true)
        {
            var m = io.ReadMessage();
            if (m == null) return false;
            var (type, _, data) = m.Value;
            if (type == 0x12) { io.WriteMessage(0x04, TdsStream.PreloginReply); continue; }
            if (type != 0x10) return false;
            var l = Login7.Parse(data);
            tw = new TokenWriter();
            // The password is checked against the one server password, or not at all when that is
            // null, and the user name is ignored, while SQL Server checks credentials per login.
            bool ok = srv.Password == null || l.Password == srv.Password;
            string db = string.IsNullOrEmpty(l.Database) ? "master" : l.Database;
            string canon = null, file = ok ? srv.DbFile(db, out canon) : null;
            if (ok && (file == null || !File.Exists(file)))
            {
                tw.Error(4060, $"Cannot open database \"{db}\" requested by the login. The login failed.", 11);
                ok = false;
            }
            if (!ok)
            {
                tw.Error(18456, $"Login failed for user '{l.User}'.", 14);
                tw.Done(0xFD, 2, 0, 0);
                io.WriteMessage(0x04, tw.Ms.ToArray());
                return false;
            }
            loginDb = curDb = canon;
            tw.EnvChange(1, canon, "master");
            tw.EnvCollation();
            tw.LoginAck();
            // The packet size is always reported as 4096, whatever size the client asks for, where
            // SQL Server normally grants the requested size.
            tw.EnvChange(4, "4096", "4096");
            tw.Done(0xFD, 0, 0, 0);
            io.WriteMessage(0x04, tw.Ms.ToArray());
            return true;
        }
    }

    static int SkipHeaders(byte[] d)
    {
        if (d.Length < 4) return 0;
        int tl = BitConverter.ToInt32(d, 0);
        return tl >= 4 && tl <= d.Length ? tl : 0;
    }

    void Batch(byte[] d)
    {
        int p = SkipHeaders(d);
        prms.Clear(); rpc = false;
        Run(Encoding.Unicode.GetString(d, p, d.Length - p));
    }

    void Rpc(byte[] d)
    {
        prms.Clear(); rpc = true;
        string text;
        try
        {
            var r = new BufReader(d, SkipHeaders(d));
            int nl = r.U16();
            // A procedure given by number is taken as sp_executesql only for number 10, and any
            // other becomes "#proc", so calls such as sp_prepare by number are not carried out as
            // SQL Server would.
            string proc = nl == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "#proc") : r.Uni(nl);
            r.U16();
            var list = new List<(string name, object val)>();
            while (r.More && d[r.P] != 0x80 && d[r.P] != 0xFF)
            {
                string name = r.Uni(r.U8());
                r.U8();
                list.Add((name, r.TypedValue()));
            }
            if (proc.Equals("sp_executesql", IC))
            {
                text = list.Count > 0 ? list[0].val as string ?? "" : "";
                for (int i = 2; i < list.Count; i++) prms[list[i].name.TrimStart('@')] = list[i].val;
            }
            else
            {
                foreach (var (n, v) in list) prms[n.TrimStart('@')] = v;
                text = "EXEC " + proc + " " + string.Join(", ", list.Where(x => x.name.Length > 0).Select(x => x.name + " = " + x.name));
            }
        }
        catch (Exception e)
        {
            tw.Error(8016, e is SqlErr ? e.Message : "The RPC request could not be read: " + e.Message);
            tw.Done(0xFE, 2, 0, 0);
            return;
        }
        Run(text);
    }

    void Run(string text)
    {
        try
        {
            // GO separators are split out on the server side, which SQL Server itself does not do,
            // since there GO is handled by client tools.
            foreach (var part in Sql.SplitGo(text))
                foreach (var n in Sql.Parse(Sql.Lex(part))) Exec(n);
        }
        catch (SqlErr e) { tw.Error(e.Number, e.Message); }
        catch (SqliteException e) { var (n, m) = Translate(e); tw.Error(n, m); }
        catch (Exception e) { tw.Error(50000, e.Message); }
        // RPC calls always report a return status of 0 when no error occurred.
        if (rpc) { if (!tw.HasError) tw.ReturnStatus(0); tw.Done(0xFE, tw.HasError ? 2 : 0, 0, 0); }
        else tw.Done(0xFD, tw.HasError ? 2 : 0, 0, 0);
    }

    void StmtDone(int curcmd, long count) => tw.Done(rpc ? (byte)0xFF : (byte)0xFD, 0x01 | (count >= 0 ? 0x10 : 0), curcmd, count);

    static (int, string) Translate(SqliteException e)
    {
        string m = e.Message;
        var mm = Regex.Match(m, @"^SQLite Error \d+: '(.*)'\.?$", RegexOptions.Singleline);
        if (mm.Success) m = mm.Groups[1].Value;
        string Obj(string s) => Regex.Replace(s.Trim().Trim('"'), @"^(main|sysmaster)\.", "");
        if (m.StartsWith("no such table: ")) return (208, $"Invalid object name '{Obj(m[15..])}'.");
        if (m.StartsWith("no such column: ")) return (207, $"Invalid column name '{Obj(m[16..])}'.");
        var x = Regex.Match(m, @"^table (.+) already exists$");
        if (x.Success) return (2714, $"There is already an object named '{Obj(x.Groups[1].Value)}' in the database.");
        if (m.StartsWith("UNIQUE constraint failed")) return (2627, $"Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key. ({m})");
        x = Regex.Match(m, @"^NOT NULL constraint failed: (.+)\.([^.]+)$");
        if (x.Success) return (515, $"Cannot insert the value NULL into column '{x.Groups[2].Value}', table '{x.Groups[1].Value}'; column does not allow nulls. INSERT fails.");
        x = Regex.Match(m, "^near \"(.*)\": syntax error$", RegexOptions.Singleline);
        if (x.Success) return (102, $"Incorrect syntax near '{x.Groups[1].Value}'.");
        return (50000, m);
    }

    // ---- connections ----

    SqliteConnection Conn()
    {
        if (conn != null && connDb == curDb) return conn;
        CloseConn();
        var f = srv.DbFile(curDb, out var canon);
        if (f == null) throw new SqlErr(911, $"Database '{curDb}' does not exist. Make sure that the name is entered correctly.");
        bool master = canon.Equals("master", IC);
        if (!master && !File.Exists(f)) throw new SqlErr(5120, $"Unable to open the physical file \"{f}\". Operating system error 2: \"2(The system cannot find the file specified.)\".");
        conn = Server.Open(f, master); connDb = curDb; catAttached = false;
        return conn;
    }

    void CloseConn()
    {
        try { conn?.Dispose(); } catch { }
        conn = null; connDb = null; catAttached = false; attached.Clear();
    }

    string CatRef(string table)
    {
        if (curDb.Equals("master", IC)) return table;
        var c = Conn();
        if (!catAttached) { Server.Exec(c, "ATTACH DATABASE @f AS sysmaster", ("@f", srv.MasterPath)); catAttached = true; }
        return "sysmaster." + table;
    }

    readonly HashSet<string> attached = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>Attaches another database to this request's connection for db.dbo.table names.</summary>
    string OtherDb(string name)
    {
        if (name.Equals("master", IC)) { CatRef("sysdatabases"); return "sysmaster"; }
        var f = srv.DbFile(name, out var canon);
        if (f == null) throw new SqlErr(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
        string alias = "[db_" + canon.Replace("]", "") + "]";
        var c = Conn();
        if (attached.Add(canon)) Server.Exec(c, $"ATTACH DATABASE @f AS {alias}", ("@f", f));
        return alias;
    }

    static object Bindable(object v) => v switch
    {
        null => DBNull.Value,
        bool b => b ? 1L : 0L,
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
        Guid g => g.ToString(),
        byte or short or int => Convert.ToInt64(v),
        decimal m => (double)m,
        _ => v
    };

    SqliteCommand Cmd(string sql, IEnumerable<Tok> toks)
    {
        var cmd = Conn().CreateCommand();
        cmd.CommandText = sql;
        foreach (var v in toks.Where(x => x.K == TK.Var && !x.V.StartsWith("@@")).Select(x => x.V).Distinct())
        {
            if (!prms.TryGetValue(v.TrimStart('@'), out var val)) throw new SqlErr(137, $"Must declare the scalar variable \"{v}\".");
            cmd.Parameters.AddWithValue(v, Bindable(val));
        }
        return cmd;
    }

    // ---- execution ----

    void Exec(Node n)
    {
        switch (n)
        {
            case IfNode f:
                if (Cond(f.Cond)) Exec(f.Then); else if (f.Else != null) Exec(f.Else);
                break;
            case Block b: foreach (var s in b.Body) Exec(s); break;
            case Simple s: Stmt(s.T); break;
        }
    }

    bool Cond(List<Tok> t)
    {
        var rw = Rewrite(t, false);
        using var cmd = Cmd("SELECT CASE WHEN (" + Sql.Render(rw) + ") THEN 1 ELSE 0 END", rw);
        return Convert.ToInt64(cmd.ExecuteScalar()) == 1;
    }

    void Stmt(List<Tok> t)
    {
        if (t[0].K != TK.Word) throw new SqlErr(102, $"Incorrect syntax near '{t[0]}'.");
        string h = t[0].V.ToUpperInvariant();
        bool second(string w) => t.Count > 1 && t[1].Is(w);
        switch (h)
        {
            case "USE": Use(t); break;
            // These statements do nothing here: PRINT sends no message, BEGIN and COMMIT open or
            // close no transaction, and SET, GRANT and DBCC change nothing, unlike in SQL Server.
            case "SET": case "PRINT": case "COMMIT": case "ROLLBACK": case "BEGIN": case "GRANT": case "DBCC": break;
            case "CREATE":
                if (second("DATABASE")) CreateDb(t);
                else if (second("TABLE")) RunSql(CreateTable(Rewrite(t, true)), h);
                else RunSql(CleanDdl(Rewrite(t, true)), h);
                break;
            case "ALTER":
                if (second("DATABASE")) AlterDb(t);
                else if (second("TABLE")) AlterTable(t);
                else RunSql(CleanDdl(Rewrite(t, true)), h);
                break;
            case "DROP":
                if (second("DATABASE")) DropDb(t); else RunSql(Rewrite(t, false), h);
                break;
            case "EXEC": case "EXECUTE": Proc(t); break;
            case "TRUNCATE":
                var d = new List<Tok> { new() { K = TK.Word, V = "DELETE" }, new() { K = TK.Word, V = "FROM" } };
                // TRUNCATE runs as DELETE FROM, so it reports a row count and leaves the
                // AUTOINCREMENT counter where it was, while SQL Server resets the identity seed.
                d.AddRange(t.Skip(second("TABLE") ? 2 : 1));
                RunSql(Rewrite(d, false), "DELETE");
                break;
            case "SELECT": case "INSERT": case "UPDATE": case "DELETE": case "WITH":
                RunSql(Rewrite(t, false), h, t);
                break;
            default: throw new SqlErr(156, $"The statement '{h}' is not supported by this SQL Server stand-in.");
        }
    }

    void RunSql(List<Tok> rw, string head, List<Tok> orig = null)
    {
        using var cmd = Cmd(Sql.Render(rw), rw);
        int curcmd = head switch { "SELECT" => 0xC1, "INSERT" => 0xC3, "UPDATE" => 0xC5, "DELETE" => 0xC4, _ => 0 };
        if (head is "SELECT" or "WITH")
        {
            using var rd = cmd.ExecuteReader();
            if (rd.FieldCount == 0) StmtDone(curcmd, rd.RecordsAffected);
            else SendRows(rd, orig);
            return;
        }
        int n = cmd.ExecuteNonQuery();
        StmtDone(curcmd, head is "INSERT" or "UPDATE" or "DELETE" ? n : -1);
    }

    static Kind? FromDecl(string d)
    {
        d = d.ToLowerInvariant();
        if (d.Contains("char") || d.Contains("text") || d.Contains("uniqueidentifier") || d.Contains("xml") || d.Contains("clob")) return Kind.NVarChar;
        if (d.Contains("bigint")) return Kind.Int8;
        if (d.Contains("int")) return Kind.Int4;
        if (d.StartsWith("bit") || d.StartsWith("bool")) return Kind.Bit;
        if (d.Contains("date") || d.Contains("time")) return Kind.DateTime;
        // Decimal, numeric and money columns are sent as float here, so callers get double values
        // instead of the exact decimal type SQL Server returns.
        if (d.Contains("float") || d.Contains("real") || d.Contains("double") || d.Contains("dec") || d.Contains("numeric") || d.Contains("money")) return Kind.Float;
        if (d.Contains("binary") || d.Contains("image") || d.Contains("blob")) return Kind.VarBinary;
        return null;
    }

    void SendRows(SqliteDataReader rd, List<Tok> orig)
    {
        int n = rd.FieldCount;
        var decl = new string[n]; var names = new string[n];
        for (int i = 0; i < n; i++)
        {
            names[i] = rd.GetName(i);
            try { decl[i] = rd.GetDataTypeName(i); } catch { }
        }
        var rows = new List<object[]>();
        while (rd.Read())
        {
            var a = new object[n];
            for (int i = 0; i < n; i++) a[i] = rd.IsDBNull(i) ? null : rd.GetValue(i);
            rows.Add(a);
        }
        var items = orig != null ? Sql.SelectItems(orig) : null;
        if (items != null && items.Count != n) items = null;
        var cols = new ColInfo[n];
        for (int i = 0; i < n; i++)
        {
            var c = cols[i] = new ColInfo { Name = items == null ? names[i] : items[i].alias ?? (items[i].simple ? names[i] : "") };
            Kind? k = null;
            if (decl[i] != null && decl[i] is not ("INTEGER" or "REAL" or "TEXT" or "BLOB")) k = FromDecl(decl[i]);
            k ??= items?[i].hint switch { "datetime" => Kind.DateTime, "int" => Kind.Int4, _ => null };
            if (k == null)
            {
                bool s = false, b = false, f = false, l = false;
                foreach (var r in rows) { var v = r[i]; s |= v is string; b |= v is byte[]; f |= v is double; l |= v is long; }
                k = s ? Kind.NVarChar : b ? Kind.VarBinary : f ? Kind.Float : l ? Kind.Int4
                    : decl[i] == "INTEGER" ? Kind.Int4 : decl[i] == "REAL" ? Kind.Float : Kind.NVarChar; // INTEGER: also rowid alias columns
            }
            c.K = k.Value;
            foreach (var r in rows)
            {
                var v = r[i] = c.Conv(r[i]);
                if (c.K == Kind.Int4 && v is long lv && (lv > int.MaxValue || lv < int.MinValue)) c.K = Kind.Int8;
                if (c.K == Kind.NVarChar && v is string sv && sv.Length > 4000) c.K = Kind.NVarMax;
                if (c.K == Kind.VarBinary && v is byte[] bv && bv.Length > 8000) c.K = Kind.VarBinMax;
            }
        }
        tw.ColMetadata(cols);
        foreach (var r in rows) tw.Row(cols, r);
        StmtDone(0xC1, rows.Count);
    }

    // ---- T-SQL to SQLite rewriting ----

    const string NowExpr = "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))";
    const string GuidExpr = "(lower(hex(randomblob(4)) || '-' || hex(randomblob(2)) || '-4' || substr(hex(randomblob(2)),2) || '-' || substr('89ab', 1 + (abs(random()) % 4), 1) || substr(hex(randomblob(2)),2) || '-' || hex(randomblob(6))))";
    static string Lit(string s) => "'" + s.Replace("'", "''") + "'";
    const string UserTables = "type='table' AND name NOT LIKE 'sqlite%' AND name NOT LIKE '\\_\\_standin%' ESCAPE '\\' AND name <> 'sysdatabases'";

    List<Tok> Rewrite(List<Tok> t, bool ddl)
    {
        var o = new List<Tok>(); int depth = 0; string limit = null;
        bool isSelect = t.Count > 0 && t[0].Is("SELECT");
        for (int i = 0; i < t.Count; i++)
        {
            var x = t[i];
            if (x.IsSym("(")) depth++; else if (x.IsSym(")")) depth--;
            if (x.K == TK.Var && x.V.StartsWith("@@"))
            {
                string r = x.V.ToUpperInvariant() switch
                {
                    "@@IDENTITY" => "last_insert_rowid()", "@@ROWCOUNT" => "changes()", "@@SPID" => spid.ToString(),
                    "@@VERSION" => Lit("Microsoft SQL Server 2014 (stand-in on SQLite)"), _ => null
                };
                o.Add(r != null ? new Tok { K = TK.Raw, V = r, Sp = x.Sp } : x);
                continue;
            }
            if (x.K == TK.Word && isSelect && depth == 0 && x.Is("TOP") && o.Count > 0 && (o[^1].Is("SELECT") || o[^1].Is("DISTINCT")) && i + 1 < t.Count)
            {
                i++;
                if (t[i].IsSym("(")) { int m = Sql.Match(t, i); limit = Sql.Render(Rewrite(t.GetRange(i + 1, m - i - 1), false)); i = m; }
                else limit = t[i].ToString();
                // TOP n PERCENT is applied as a plain LIMIT of n rows, not as a share of the
                // result as SQL Server does.
                if (i + 1 < t.Count && t[i + 1].Is("PERCENT")) i++;
                continue;
            }
            if (x.Is("CURRENT_TIMESTAMP") && !(i + 1 < t.Count && t[i + 1].IsSym("(")))
            {
                o.Add(new Tok { K = TK.Raw, V = ddl ? NowExpr : Lit(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)), Sp = x.Sp });
                continue;
            }
            if (x.K == TK.Word && i + 1 < t.Count && t[i + 1].IsSym("("))
            {
                var f = Func(x, t, ref i, ddl);
                if (f != null) { f.Sp = x.Sp; o.Add(f); } else o.Add(x);
                continue;
            }
            if (x.IsName)
            {
                int j = i;
                var parts = Sql.Dotted(t, ref j);
                var mapped = MapName(parts);
                if (mapped != null) { mapped.Sp = x.Sp; o.Add(mapped); i = j; continue; }
                for (int k = i; k <= j; k++) o.Add(t[k]);
                i = j;
                continue;
            }
            o.Add(x);
        }
        if (limit != null) o.Add(Tok.Raw("LIMIT " + limit));
        return o;
    }

    Tok Func(Tok x, List<Tok> t, ref int i, bool ddl)
    {
        int close = Sql.Match(t, i + 1);
        string now(bool local) => Lit((local ? DateTime.Now : DateTime.UtcNow).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        string r;
        switch (x.V.ToUpperInvariant())
        {
            case "GETDATE": case "SYSDATETIME": case "CURRENT_TIMESTAMP": r = ddl ? NowExpr : now(true); break;
            case "GETUTCDATE": case "SYSUTCDATETIME": r = ddl ? "(strftime('%Y-%m-%d %H:%M:%f','now'))" : now(false); break;
            case "NEWID": r = ddl ? GuidExpr : Lit(Guid.NewGuid().ToString()); break;
            // FULLTEXTSERVICEPROPERTY always gives 0, whatever property is asked for.
            case "FULLTEXTSERVICEPROPERTY": r = "0"; break;
            case "DB_NAME": r = Lit(curDb); break;
            // IDENT_CURRENT ignores its table argument and gives the last rowid inserted on this
            // connection, where SQL Server gives the last identity of the named table.
            case "SCOPE_IDENTITY": case "IDENT_CURRENT": r = "last_insert_rowid()"; break;
            // The user name functions always give 'sa', whatever login was used.
            case "USER_NAME": case "SUSER_NAME": case "SUSER_SNAME": r = "'sa'"; break;
            case "ISNULL": return new Tok { K = TK.Word, V = "IFNULL" };
            case "LEN": return new Tok { K = TK.Word, V = "LENGTH" };
            default: return null;
        }
        i = close;
        return Tok.Raw(r);
    }

    Tok MapName(List<Tok> parts)
    {
        static bool Eq(Tok a, string s) => a != null && a.V.Equals(s, IC);
        if (parts.Count == 1) return Eq(parts[0], "sysdatabases") && parts[0].K == TK.Word ? Tok.Raw(CatRef("sysdatabases")) : null;
        var last = parts[^1]; var sch = parts[^2];
        if (last == null) return null;
        if (Eq(sch, "sys"))
        {
            if (Eq(last, "databases")) return Tok.Raw(CatRef("sys_databases"));
            return null;
        }
        if (Eq(sch, "information_schema"))
        {
            if (Eq(last, "tables")) return Tok.Raw($"(SELECT name COLLATE NOCASE AS TABLE_NAME, 'dbo' AS TABLE_SCHEMA, {Lit(curDb)} AS TABLE_CATALOG, 'BASE TABLE' AS TABLE_TYPE FROM sqlite_master WHERE {UserTables})");
            return null;
        }
        if (parts.Count >= 3 && parts[^3] != null && !Eq(parts[^3], curDb) && (sch == null || Eq(sch, "dbo")) && !Eq(last, "sysdatabases"))
            return Tok.Raw(OtherDb(parts[^3].V) + "." + new Tok { K = TK.Ident, V = last.V });
        if (sch == null || Eq(sch, "dbo"))
        {
            if (Eq(last, "sysdatabases")) return Tok.Raw(CatRef("sysdatabases"));
            return new Tok { K = last.K, V = last.V };
        }
        return null;
    }

    /// <summary>Removes SQL Server storage clauses (CLUSTERED, WITH (...), ON [PRIMARY]) from DDL.</summary>
    static List<Tok> CleanDdl(List<Tok> t)
    {
        var o = new List<Tok>();
        for (int k = 0; k < t.Count; k++)
        {
            var x = t[k];
            if (x.Is("CLUSTERED") || x.Is("NONCLUSTERED") || x.Is("ROWGUIDCOL")) continue;
            if (x.Is("WITH") && k + 1 < t.Count && t[k + 1].IsSym("(")) { k = Sql.Match(t, k + 1); continue; }
            if ((x.Is("ON") || x.Is("TEXTIMAGE_ON")) && k + 1 < t.Count && t[k + 1].IsName && t[k + 1].V.Equals("PRIMARY", IC)) { k++; continue; }
            if (x.Is("COLLATE") && k + 1 < t.Count) { k++; continue; }
            o.Add(x);
        }
        return o;
    }

    static List<Tok> CreateTable(List<Tok> r)
    {
        int open = r.FindIndex(x => x.IsSym("("));
        if (open < 0) return CleanDdl(r);
        int close = Sql.Match(r, open);
        var defs = new List<List<Tok>>(); var cur = new List<Tok>(); int d = 0;
        for (int k = open + 1; k < close; k++)
        {
            var x = r[k];
            if (x.IsSym("(")) d++; else if (x.IsSym(")")) d--;
            if (d == 0 && x.IsSym(",")) { defs.Add(cur); cur = new(); continue; }
            cur.Add(x);
        }
        defs.Add(cur);
        bool ident = defs.Any(df => df.Any(x => x.Is("IDENTITY")));
        var o = r.GetRange(0, open); o.Add(Tok.Sym("("));
        bool first = true;
        foreach (var df0 in defs)
        {
            if (df0.Count == 0) continue;
            var df = CleanDdl(df0);
            int k0 = df[0].Is("CONSTRAINT") ? 2 : 0;
            bool cons = df[0].Is("INDEX") || (k0 < df.Count && (df[k0].Is("PRIMARY") || df[k0].Is("UNIQUE") || df[k0].Is("FOREIGN") || df[k0].Is("CHECK")));
            var nd = new List<Tok>();
            if (cons)
            {
                if (df[0].Is("INDEX") || (ident && df[k0].Is("PRIMARY"))) continue;
                nd.AddRange(df);
            }
            else
            {
                bool isId = df.Any(x => x.Is("IDENTITY"));
                nd.Add(df[0]); int k = 1;
                if (k < df.Count && df[k].IsName && !df[k].Is("AS"))
                {
                    string tn = df[k].V, typ = tn; k++;
                    if (k < df.Count && df[k].IsSym("("))
                    {
                        int m = Sql.Match(df, k);
                        var inner = Sql.Render(df.GetRange(k + 1, m - k - 1));
                        if (!inner.Equals("max", IC)) typ += "(" + inner + ")";
                        k = m + 1;
                    }
                    if (isId) nd.Add(Tok.Raw("integer PRIMARY KEY AUTOINCREMENT"));
                    else
                    {
                        nd.Add(Tok.Raw(typ));
                        var tl = tn.ToLowerInvariant();
                        if (tl.Contains("char") || tl.Contains("text") || tl == "uniqueidentifier") nd.Add(Tok.Raw("COLLATE NOCASE"));
                    }
                }
                for (; k < df.Count; k++)
                {
                    var x = df[k];
                    if (x.Is("IDENTITY")) { if (k + 1 < df.Count && df[k + 1].IsSym("(")) k = Sql.Match(df, k + 1); continue; }
                    if (isId && x.Is("PRIMARY")) { if (k + 1 < df.Count && df[k + 1].Is("KEY")) k++; continue; }
                    nd.Add(x);
                }
            }
            if (!first) o.Add(Tok.Sym(","));
            o.AddRange(nd); first = false;
        }
        o.Add(Tok.Sym(")"));
        return o;
    }

    // ---- databases ----

    static string NameAt(List<Tok> t, ref int i)
    {
        if (i >= t.Count || !t[i].IsName) throw new SqlErr(102, "Incorrect syntax: a name is expected.");
        var p = Sql.Dotted(t, ref i);
        return p[^1]?.V ?? throw new SqlErr(102, "Incorrect syntax: a name is expected.");
    }

    void Use(List<Tok> t)
    {
        int i = 1; string name = NameAt(t, ref i);
        if (i + 1 < t.Count) throw new SqlErr(102, $"Incorrect syntax near '{t[i + 1]}'.");
        if (srv.DbFile(name, out var canon) == null) throw new SqlErr(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
        CloseConn();
        var old = curDb; curDb = canon;
        tw.EnvChange(1, canon, old);
    }

    void CreateDb(List<Tok> t)
    {
        int i = 2; string name = NameAt(t, ref i);
        string file = null;
        for (int k = i + 1; k + 2 < t.Count; k++)
        {
            if (t[k].Is("LOG")) break;
            if (t[k].Is("FILENAME") && t[k + 1].IsSym("=") && t[k + 2].K == TK.Str) { file = t[k + 2].V; break; }
        }
        if (srv.DbFile(name, out _) != null) throw new SqlErr(1801, $"Database '{name}' already exists. Choose a different database name.");
        string path = file != null ? srv.MapPath(file) : Path.Combine(srv.DataFolder, name + ".mdf");
        if (File.Exists(path)) throw new SqlErr(5170, $"Cannot create file '{path}' because it already exists. Change the file path or the file name, and retry the operation.");
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        // CREATE DATABASE makes a single SQLite file, and every option other than the data
        // FILENAME is ignored.
        using (var c = Server.Open(path, true)) Server.Exec(c, "PRAGMA user_version = 1");
        srv.AddDb(name, path);
        StmtDone(0, -1);
    }

    void AlterDb(List<Tok> t)
    {
        int i = 2; string name = NameAt(t, ref i);
        // ALTER DATABASE only checks that the database exists and changes nothing.
        if (!name.Equals("CURRENT", IC) && srv.DbFile(name, out _) == null)
            throw new SqlErr(5011, $"User does not have permission to alter database '{name}', the database does not exist, or the database is not in a state that allows access checks.");
        StmtDone(0, -1);
    }

    void DropDb(List<Tok> t)
    {
        int i = 2; bool ifExists = false;
        if (t.Count > 3 && t[2].Is("IF") && t[3].Is("EXISTS")) { ifExists = true; i = 4; }
        for (; i < t.Count; i++)
        {
            if (t[i].IsSym(",")) continue;
            string name = NameAt(t, ref i);
            var f = srv.DbFile(name, out var canon);
            if (f == null)
            {
                if (ifExists) continue;
                throw new SqlErr(3701, $"Cannot drop the database '{name}', because it does not exist or you do not have permission.");
            }
            if (canon.Equals("master", IC)) throw new SqlErr(3708, "Cannot drop the master database because it is a system database.");
            if (canon.Equals(curDb, IC)) throw new SqlErr(3702, $"Cannot drop database \"{canon}\" because it is currently in use.");
            srv.RemoveDb(canon);
            SqliteConnection.ClearAllPools();
            foreach (var suf in new[] { "", "-journal", "-wal", "-shm" }) try { File.Delete(f + suf); } catch { }
        }
        StmtDone(0, -1);
    }

    void AlterTable(List<Tok> t)
    {
        int i = 2; string table = NameAt(t, ref i); i++;
        // ALTER TABLE WITH CHECK or NOCHECK does nothing here.
        if (i < t.Count && (t[i].Is("WITH") || t[i].Is("CHECK") || t[i].Is("NOCHECK"))) { StmtDone(0, -1); return; }
        if (i < t.Count && t[i].Is("ADD"))
        {
            int k = i + 1;
            if (k < t.Count && t[k].Is("CONSTRAINT")) k += 2;
            if (k < t.Count && t[k].Is("DEFAULT"))
            {
                int f = t.FindIndex(k, x => x.Is("FOR"));
                if (f < 0 || f + 1 >= t.Count) throw new SqlErr(102, "Incorrect syntax near 'DEFAULT'.");
                SetDefault(table, t[f + 1].V, Sql.Render(Rewrite(t.GetRange(k + 1, f - k - 1), true)));
                StmtDone(0, -1);
                return;
            }
            // Named constraints and PRIMARY KEY, UNIQUE, FOREIGN KEY or CHECK constraints added by
            // ALTER TABLE are not created, where SQL Server would add and enforce them.
            if (k > i + 1 || (k < t.Count && (t[k].Is("PRIMARY") || t[k].Is("UNIQUE") || t[k].Is("FOREIGN") || t[k].Is("CHECK")))) { StmtDone(0, -1); return; }
        }
        RunSql(CleanDdl(Rewrite(t, true)), "ALTER");
    }

    /// <summary>Gives a column a default by rebuilding the SQLite table with the changed definition.</summary>
    void SetDefault(string table, string col, string expr)
    {
        var c = Conn();
        string real, sql;
        using (var q = c.CreateCommand())
        {
            q.CommandText = "SELECT name, sql FROM main.sqlite_master WHERE type='table' AND name = @n COLLATE NOCASE";
            q.Parameters.AddWithValue("@n", table);
            using var r = q.ExecuteReader();
            if (!r.Read()) throw new SqlErr(4902, $"Cannot find the object \"{table}\" because it does not exist or you do not have permissions.");
            real = r.GetString(0); sql = r.GetString(1);
        }
        var toks = Sql.Lex(sql);
        int open = toks.FindIndex(x => x.IsSym("(")), close = Sql.Match(toks, open);
        int start = open + 1, depth = 0, ds = -1, de = -1;
        for (int k = open + 1; k <= close; k++)
        {
            if (k < close && toks[k].IsSym("(")) depth++;
            else if (k < close && toks[k].IsSym(")")) depth--;
            if (k == close || (depth == 0 && toks[k].IsSym(",")))
            {
                if (k > start && toks[start].IsName && toks[start].V.Equals(col, IC)) { ds = start; de = k - 1; }
                start = k + 1;
            }
        }
        if (ds < 0) throw new SqlErr(207, $"Invalid column name '{col}'.");
        int dk = -1;
        for (int k = ds; k <= de; k++) if (toks[k].Is("DEFAULT")) dk = k;
        string ns;
        if (dk >= 0)
        {
            int ek = dk + 1;
            if (toks[ek].IsSym("(")) ek = Sql.Match(toks, ek); else if (toks[ek].IsSym("-") || toks[ek].IsSym("+")) ek++;
            ns = sql[..toks[dk].Pos] + "DEFAULT " + expr + sql[toks[ek].End..];
        }
        else ns = sql[..toks[de].End] + " DEFAULT " + expr + sql[toks[de].End..];
        string body = ns[toks[open].Pos..];
        var indexes = new List<string>();
        using (var q = c.CreateCommand())
        {
            q.CommandText = "SELECT sql FROM main.sqlite_master WHERE type='index' AND tbl_name = @n AND sql IS NOT NULL";
            q.Parameters.AddWithValue("@n", real);
            using var r = q.ExecuteReader();
            while (r.Read()) indexes.Add(r.GetString(0));
        }
        string qn = "\"" + real.Replace("\"", "\"\"") + "\"";
        using var tx = c.BeginTransaction();
        void X(string s) { using var cm = c.CreateCommand(); cm.Transaction = tx; cm.CommandText = s; cm.ExecuteNonQuery(); }
        X("DROP TABLE IF EXISTS main.\"__standin_tmp\"");
        X("CREATE TABLE main.\"__standin_tmp\" " + body);
        X($"INSERT INTO main.\"__standin_tmp\" SELECT * FROM main.{qn}");
        X($"DROP TABLE main.{qn}");
        X($"ALTER TABLE main.\"__standin_tmp\" RENAME TO {qn}");
        foreach (var ix in indexes) X(ix);
        tx.Commit();
    }

    void Proc(List<Tok> t)
    {
        int i = 1;
        if (i + 1 < t.Count && t[i].K == TK.Var && t[i + 1].IsSym("=")) i += 2;
        string procName = NameAt(t, ref i), proc = procName.ToLowerInvariant();
        i++;
        var args = new List<(string name, object val)>();
        while (i < t.Count)
        {
            string an = null;
            if (t[i].K == TK.Var && i + 1 < t.Count && t[i + 1].IsSym("=")) { an = t[i].V.TrimStart('@').ToLowerInvariant(); i += 2; }
            if (i >= t.Count) throw new SqlErr(102, "Incorrect syntax near '='.");
            var x = t[i]; object v;
            if (x.K is TK.Str or TK.Num) v = x.V;
            else if (x.K == TK.Var) { if (!prms.TryGetValue(x.V.TrimStart('@'), out v)) throw new SqlErr(137, $"Must declare the scalar variable \"{x.V}\"."); }
            else if (x.Is("NULL")) v = null;
            else if (x.IsSym("-") && i + 1 < t.Count) { i++; v = "-" + t[i].V; }
            else if (x.IsName) v = x.V;
            else throw new SqlErr(102, $"Incorrect syntax near '{x}'.");
            i++;
            if (i < t.Count && (t[i].Is("OUTPUT") || t[i].Is("OUT"))) i++;
            args.Add((an, v));
            if (i < t.Count && t[i].IsSym(",")) i++;
        }
        string Arg(string n, int pos)
        {
            foreach (var a in args) if (a.name == n) return a.val?.ToString();
            return pos < args.Count && args[pos].name == null ? args[pos].val?.ToString() : null;
        }
        switch (proc)
        {
            case "sp_detach_db":
            {
                string name = Arg("dbname", 0) ?? throw new SqlErr(201, "Procedure or function 'sp_detach_db' expects parameter '@dbname', which was not supplied.");
                var f = srv.DbFile(name, out var canon);
                if (f == null || canon.Equals("master", IC)) throw new SqlErr(15010, $"The database '{name}' does not exist. Supply a valid database name. To see available databases, use sys.databases.");
                if (canon.Equals(curDb, IC)) throw new SqlErr(3703, $"Cannot detach the database '{canon}' because it is currently in use.");
                srv.RemoveDb(canon);
                SqliteConnection.ClearAllPools();
                break;
            }
            case "sp_attach_db":
            {
                string name = Arg("dbname", 0) ?? throw new SqlErr(201, "Procedure or function 'sp_attach_db' expects parameter '@dbname', which was not supplied.");
                string file = Arg("filename1", 1) ?? throw new SqlErr(201, "Procedure or function 'sp_attach_db' expects parameter '@filename1', which was not supplied.");
                if (srv.DbFile(name, out _) != null) throw new SqlErr(1801, $"Database '{name}' already exists. Choose a different database name.");
                string path = srv.MapPath(file);
                if (!File.Exists(path)) throw new SqlErr(5120, $"Unable to open the physical file \"{path}\". Operating system error 2: \"2(The system cannot find the file specified.)\".");
                try { using var c = Server.Open(path, false); Server.Exec(c, "SELECT count(*) FROM sqlite_master"); }
                catch (SqliteException) { throw new SqlErr(5172, $"The header for file '{path}' is not a valid database file header."); }
                srv.AddDb(name, path);
                break;
            }
            // These procedures are accepted and do nothing, while SQL Server changes settings,
            // logins or database access.
            case "sp_fulltext_database": case "sp_configure": case "sp_dboption": case "sp_addlogin": case "sp_grantdbaccess": break;
            default: throw new SqlErr(2812, $"Could not find stored procedure '{procName}'.");
        }
        StmtDone(0, -1);
    }
}
