// Stand-in for Microsoft SQL Server used to run the program on Linux.
// Entry point, listener, shutdown, and the database catalog kept in dataFolder/master.sqlite.
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

sealed class Server
{
    public readonly string Password, DataFolder, MasterPath;
    public readonly object Lock = new();
    readonly Dictionary<string, string> dbs = new(StringComparer.OrdinalIgnoreCase); // name -> file
    readonly Dictionary<string, string> names = new(StringComparer.OrdinalIgnoreCase); // name -> stored spelling
    readonly HashSet<Session> sessions = new();
    int nextSpid = 51;

    public Server(string password, string dataFolder)
    {
        Password = password;
        DataFolder = Path.GetFullPath(dataFolder);
        Directory.CreateDirectory(DataFolder);
        MasterPath = Path.Combine(DataFolder, "master.sqlite");
    }

    public static SqliteConnection Open(string path, bool create)
    {
        var cs = new SqliteConnectionStringBuilder
        {
            DataSource = path, Pooling = false, DefaultTimeout = 30,
            Mode = create ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadWrite
        };
        var c = new SqliteConnection(cs.ToString());
        c.Open();
        return c;
    }

    public static void Exec(SqliteConnection c, string sql, params (string, object)[] ps)
    {
        using var cmd = c.CreateCommand();
        cmd.CommandText = sql;
        foreach (var (n, v) in ps) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
        cmd.ExecuteNonQuery();
    }

    public void LoadCatalog()
    {
        using var c = Open(MasterPath, true);
        // In this stub every database appears in sys_databases with state 0, ONLINE and
        // compatibility level 120, whatever its file holds; SQL Server reports each database's
        // actual state and level.
        Exec(c, @"CREATE TABLE IF NOT EXISTS sysdatabases(name nvarchar(128) COLLATE NOCASE PRIMARY KEY, filename nvarchar(260), dbid int);
CREATE VIEW IF NOT EXISTS sys_databases AS SELECT name, dbid AS database_id, filename, 0 AS state, 'ONLINE' AS state_desc, 120 AS compatibility_level FROM sysdatabases;
INSERT OR IGNORE INTO sysdatabases(name, filename, dbid) VALUES('master', @f, 1);
UPDATE sysdatabases SET filename = @f WHERE name = 'master';", ("@f", MasterPath));
        using var cmd = c.CreateCommand();
        cmd.CommandText = "SELECT name, filename FROM sysdatabases";
        using var r = cmd.ExecuteReader();
        while (r.Read()) { dbs[r.GetString(0)] = r.GetString(1); names[r.GetString(0)] = r.GetString(0); }
    }

    /// <summary>File of a database, or null when it is not on the list.</summary>
    public string DbFile(string name, out string canonical)
    {
        lock (Lock)
        {
            canonical = names.TryGetValue(name ?? "", out var n) ? n : null;
            return dbs.TryGetValue(name ?? "", out var f) ? f : null;
        }
    }

    public void AddDb(string name, string file)
    {
        lock (Lock)
        {
            using (var c = Open(MasterPath, true))
                Exec(c, "INSERT INTO sysdatabases(name, filename, dbid) VALUES(@n, @f, (SELECT IFNULL(MAX(dbid), 4) + 1 FROM sysdatabases))", ("@n", name), ("@f", file));
            dbs[name] = file; names[name] = name;
        }
    }

    public void RemoveDb(string name)
    {
        lock (Lock)
        {
            using (var c = Open(MasterPath, true))
                Exec(c, "DELETE FROM sysdatabases WHERE name = @n", ("@n", name));
            dbs.Remove(name); names.Remove(name);
        }
    }

    /// <summary>Maps a FILENAME given by the client (maybe Windows style) to a local path.</summary>
    public string MapPath(string p)
    {
        p = p.Replace('\\', '/');
        // A drive-letter path such as C:\data\x.mdf becomes DataFolder/data/x.mdf in this stub,
        // whereas SQL Server uses the given path on that drive.
        if (p.Length >= 2 && p[1] == ':') p = Path.Combine(DataFolder, p[2..].TrimStart('/'));
        if (!Path.IsPathRooted(p)) p = Path.Combine(DataFolder, p);
        return Path.GetFullPath(p);
    }

    public void Start(TcpClient client)
    {
        Session s;
        lock (sessions) { s = new Session(this, client, nextSpid++); sessions.Add(s); }
        s.Thread = new Thread(s.Run) { IsBackground = true, Name = "session" };
        s.Thread.Start();
    }

    public void Ended(Session s) { lock (sessions) sessions.Remove(s); }

    public void CloseAll()
    {
        Session[] all;
        lock (sessions) all = sessions.ToArray();
        foreach (var s in all) s.Kill();
        foreach (var s in all) s.Thread?.Join(3000);
    }

    static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
        string pwd = args.Length > 1 ? args[1] : null;
        string data = args.Length > 2 ? args[2] : Path.Combine(Environment.CurrentDirectory, "sqlserver-data");
        var srv = new Server(pwd, data);
        srv.LoadCatalog();
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        var stop = new ManualResetEventSlim();
        using var t1 = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); });
        using var t2 = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.Set(); });
        var acceptor = new Thread(() =>
        {
            while (true)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); } catch { break; }
                c.NoDelay = true;
                srv.Start(c);
            }
        }) { IsBackground = true };
        acceptor.Start();
        Console.WriteLine($"listening on 127.0.0.1:{port}");
        stop.Wait();
        listener.Stop();
        srv.CloseAll();
        SqliteConnection.ClearAllPools();
        Console.WriteLine("stopped");
        return 0;
    }
}
