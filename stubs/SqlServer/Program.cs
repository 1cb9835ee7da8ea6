// Stand-in for SQL Server for this project's jobs (see README): a TDS server on 127.0.0.1 whose catalogs
// are SQLite files, each created from its T-SQL schema script at start.
//   mono SqlServer.exe [--port 14330] --db Name=script.sql ... --data <folder> [--log]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Serves each catalog named on the command line from a SQLite file in the data folder, unlike
    /// SQL Server, which keeps its own database files. The file is built from its T-SQL schema
    /// script only when it is absent, so an existing file keeps its data and later script changes
    /// are not applied. The server listens on loopback only and gives each client connection its
    /// own thread.
    /// </summary>
    static class Program
    {
        static readonly Dictionary<string, string> Files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Declared T-SQL type of each column in the schema scripts, by "catalog.table.column".</summary>
        public static readonly Dictionary<string, string> ColumnTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public static bool Log;

        static int Main(string[] args)
        {
            int port = 14330; string data = ".";
            var dbs = new List<string[]>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--db") dbs.Add(args[++i].Split(new[] { '=' }, 2));
                else if (args[i] == "--log") Log = true;
                else if (int.TryParse(args[i], out int p)) port = p;
                else { Console.Error.WriteLine("usage: SqlServer.exe [--port N] --db Catalog=schema.sql ... --data folder [--log]"); return 2; }
            }
            Directory.CreateDirectory(data);
            foreach (var d in dbs)
            {
                string path = Path.GetFullPath(Path.Combine(data, d[0] + ".db"));
                var script = Translate.Split(File.ReadAllText(d[1]));
                foreach (var stmt in script) ReadColumnTypes(d[0], stmt);
                Files[d[0]] = path;
                if (File.Exists(path)) continue;
                try
                {
                    using (var db = new Db(d[0]))
                    {
                        db.Run("PRAGMA journal_mode=WAL");
                        db.Run("BEGIN");
                        foreach (var stmt in script) db.Execute(stmt, new Dictionary<string, object>());
                        db.Run("COMMIT");
                    }
                }
                catch (Exception e)
                {
                    File.Delete(path);
                    Console.Error.WriteLine(d[1] + ": " + e.Message);
                    return 1;
                }
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1," + port + ": " + string.Join(", ", Files.Keys));
            for (;;)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(new Session(client).Run) { IsBackground = true }.Start();
            }
        }

        public static string DbPath(string catalog)
        {
            string path;
            if (!Files.TryGetValue(catalog ?? "", out path)) throw new Exception("No database \"" + catalog + "\" here.");
            return path;
        }

        static void ReadColumnTypes(string catalog, string stmt)
        {
            var m = Regex.Match(stmt, @"^\s*CREATE\s+TABLE\s+([^(]*?\.)?\[?(\w+)\]?\s*\(([\s\S]*)\)[^)]*$", RegexOptions.IgnoreCase);
            if (!m.Success) return;
            foreach (var def in Regex.Split(m.Groups[3].Value, @",(?![^()]*\))"))
            {
                var c = Regex.Match(def, @"^\s*\[?(\w+)\]?\s+(\w+\s*(\([^)]*\))?)");
                if (c.Success && !Regex.IsMatch(c.Groups[1].Value, "^(CONSTRAINT|PRIMARY|FOREIGN|UNIQUE|CHECK|INDEX)$", RegexOptions.IgnoreCase))
                    ColumnTypes[catalog + "." + m.Groups[2].Value + "." + c.Groups[1].Value] = c.Groups[2].Value;
            }
        }
    }

    class Column { public string Name; public byte Tds, Size, Precision, Scale; public bool Long; }
    class Result { public List<Column> Columns; public List<object[]> Rows; public int Command; public long Count; }

    /// <summary>One connection to a catalog's SQLite file.</summary>
    class Db : IDisposable
    {
        readonly SqliteConnection c;
        readonly string catalog;
        bool inTransaction;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public Db(string catalog)
        {
            this.catalog = catalog;
            c = new SqliteConnection("Data Source=" + Program.DbPath(catalog) + ";Default Timeout=30");
            c.Open();
        }

        public void Dispose() { c.Dispose(); }

        public void Run(string sql)
        {
            if (sql == "ROLLBACK" && !inTransaction) return;
            using (var cmd = new SqliteCommand(sql, c)) cmd.ExecuteNonQuery();
            if (sql == "BEGIN") inTransaction = true;
            if (sql == "COMMIT" || sql == "ROLLBACK") inTransaction = false;
        }

        /// <summary>Runs one T-SQL statement; null when it has nothing to report (SET ...).</summary>
        public Result Execute(string tsql, Dictionary<string, object> ps)
        {
            string word = Regex.Match(tsql, @"^\s*(\w+)").Groups[1].Value.ToUpperInvariant();
            // SQL Server applies SET options, switches database on USE and sends PRINT text to the
            // client; here all three are dropped without any effect.
            if (word == "SET" || word == "USE" || word == "PRINT") return null;
            if (word == "BEGIN" || word == "COMMIT" || word == "ROLLBACK")
            {
                // A BEGIN inside an open transaction is ignored and the next COMMIT ends
                // everything, where SQL Server nests transactions by counting and commits only at
                // the outermost COMMIT; @__trancount is likewise only ever 0 or 1.
                if (word != "BEGIN" || !inTransaction) Run(word);
                return null;
            }
            string sql = Translate.Sql(tsql);
            if (Program.Log) Console.WriteLine("T-SQL:  " + tsql.Replace("\n", "\n        ") + "\nSQLite: " + sql.Replace("\n", "\n        "));
            using (var cmd = new SqliteCommand(sql, c))
            {
                foreach (var p in ps) cmd.Parameters.AddWithValue(p.Key, Store(p.Value));
                cmd.Parameters.AddWithValue("@__trancount", inTransaction ? 1 : 0);
                using (var r = cmd.ExecuteReader())
                {
                    int command = word == "INSERT" ? 0xC3 : word == "DELETE" ? 0xC4 : word == "UPDATE" ? 0xC5 : word == "SELECT" ? 0xC1 : 0;
                    if (r.FieldCount == 0) return new Result { Command = command, Count = Math.Max(0, r.RecordsAffected) };
                    var rows = new List<object[]>();
                    while (r.Read())
                    {
                        var row = new object[r.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = r.GetValue(i);
                        rows.Add(row);
                    }
                    var declared = Translate.ResultTypes(tsql, catalog);
                    var cols = new List<Column>();
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        string name = r.GetName(i), decl = r.GetDataTypeName(i);
                        // SQLite names the declared type of a column it reads from a table; otherwise just
                        // an affinity (upper case), and the T-SQL tells, else the values do.
                        if (Regex.IsMatch(decl ?? "", "^(INTEGER|REAL|TEXT|BLOB|NULL)?$"))
                            decl = declared.Length == r.FieldCount ? declared[i] : null;
                        int col = i;
                        cols.Add(TypeOf(name, decl, rows.Select(x => x[col]).Where(v => v != null && !(v is DBNull)).ToList()));
                    }
                    return new Result { Columns = cols, Rows = rows, Command = command, Count = rows.Count };
                }
            }
        }

        /// <summary>The TDS type of a result column, from its declared T-SQL type, else from its values.</summary>
        static Column TypeOf(string name, string decl, List<object> values)
        {
            var c = new Column { Name = name };
            var m = Regex.Match(decl ?? "", @"^\s*(\w+)\s*(\(\s*(-?\d+)\s*(,\s*(\d+))?\s*\))?");
            string t = m.Groups[1].Value.ToLowerInvariant();
            int n = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0;
            if (t == "")
            {
                var v = values.FirstOrDefault();
                t = v is long || v is int ? (values.All(x => Convert.ToInt64(x) == (int)Convert.ToInt64(x)) ? "int" : "bigint")
                  : v is bool ? "bit" : v is double ? "float" : v is decimal ? "decimal" : v is DateTime ? "datetime"
                  : v is Guid ? "uniqueidentifier" : v is byte[] ? "varbinary" : "nvarchar";
                n = values.Any(x => Text(x).Length > 4000) ? -1 : 0;
            }
            switch (t)
            {
                case "int": case "integer": c.Tds = 0x26; c.Size = 4; break;
                case "bigint": c.Tds = 0x26; c.Size = 8; break;
                case "smallint": c.Tds = 0x26; c.Size = 2; break;
                case "tinyint": c.Tds = 0x26; c.Size = 1; break;
                case "bit": c.Tds = 0x68; c.Size = 1; break;
                // date and smalldatetime columns go out as 8-byte datetime, not as SQL Server's
                // own date and smalldatetime wire types.
                case "datetime": case "smalldatetime": case "date": c.Tds = 0x6F; c.Size = 8; break;
                case "datetime2": c.Tds = 0x2A; break;
                case "uniqueidentifier": c.Tds = 0x24; c.Size = 16; break;
                case "float": case "real":
                    c.Tds = 0x6D; c.Size = (byte)(t == "real" ? 4 : 8); break;
                // money and smallmoney go out as decimal(19,4), not as SQL Server's money types.
                case "decimal": case "numeric": case "money": case "smallmoney":
                    c.Tds = 0x6A;
                    c.Precision = (byte)(t.EndsWith("money") ? 19 : n > 0 ? n : 28);
                    c.Scale = (byte)(t.EndsWith("money") ? 4 : m.Groups[5].Success ? int.Parse(m.Groups[5].Value) : n > 0 ? 0 : 10);
                    break;
                case "varbinary": case "binary": case "image": case "timestamp": case "rowversion":
                    c.Tds = 0xA5; c.Long = t == "image" || n < 0 || n > 8000; break;
                default: c.Tds = 0xE7; c.Long = t == "text" || t == "ntext" || t == "xml" || n < 0 || n > 4000; break;
            }
            return c;
        }

        /// <summary>A parameter value as SQLite keeps it: dates as ISO text, guids as text, bit as 0/1.</summary>
        static object Store(object v)
        {
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", Inv);
            if (v is Guid) return ((Guid)v).ToString("D").ToUpperInvariant();
            if (v is decimal || v is float) return Convert.ToDouble(v, Inv);
            if (v is byte || v is short || v is int) return Convert.ToInt64(v);
            if (v is TimeSpan) return v.ToString();
            return v ?? DBNull.Value;
        }

        public static string Text(object v)
        {
            return v is DateTime ? (string)Store(v) : v is Guid ? (string)Store(v) : Convert.ToString(v, Inv);
        }

        public static bool Bool(object v)
        {
            return v is bool ? (bool)v : v is string ? ((string)v == "1" || ((string)v).Equals("true", StringComparison.OrdinalIgnoreCase)) : Convert.ToInt64(v) != 0;
        }

        public static DateTime Date(object v) { return v is DateTime ? (DateTime)v : DateTime.Parse(Text(v), Inv); }

        public static Guid Guid(object v) { return v is Guid ? (Guid)v : v is byte[] ? new Guid((byte[])v) : new Guid(Text(v)); }
    }
}
