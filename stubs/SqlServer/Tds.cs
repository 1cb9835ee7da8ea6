// Stand-in for SQL Server for this project's jobs (see README): the TDS 7.3 side, just what
// Mono's SqlClient sends for EF6 and LINQ to SQL. Protocol facts from the open [MS-TDS] specification.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>One client connection: reads TDS messages, answers them, runs statements on its catalog.</summary>
    class Session
    {
        readonly Stream net;
        readonly MemoryStream o = new MemoryStream();
        Db db;
        byte packetId;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static Encoding Ansi;

        public Session(TcpClient client) { net = client.GetStream(); }

        public void Run()
        {
            try
            {
                for (;;)
                {
                    int type; byte[] m = ReadMessage(out type);
                    if (m == null) break;
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: Login(m); break;
                        case 0x01: Batch(m); break;
                        case 0x03: Rpc(m); break;
                        case 0x0E: Transaction(m); break;
                        // Each request runs to completion before the next message is read, so an
                        // attention only gets its acknowledgement and cancels nothing.
                        case 0x06: Done(0xFD, 0x20, 0, 0); break;   // attention: acknowledge
                        default: Error(0, "Unsupported TDS request " + type); Done(0xFD, 2, 0, 0); break;
                    }
                    Send();
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.Error.WriteLine(e); }
            finally { if (db != null) db.Dispose(); net.Dispose(); }
        }

        // ---- packets ----
        byte[] ReadMessage(out int type)
        {
            var msg = new MemoryStream(); type = 0; var h = new byte[8];
            for (;;)
            {
                if (!ReadFull(h, 8)) return null;
                type = h[0];
                int len = (h[2] << 8 | h[3]) - 8;
                var body = new byte[len];
                if (!ReadFull(body, len)) return null;
                msg.Write(body, 0, len);
                if ((h[1] & 1) != 0) return msg.ToArray();
            }
        }

        bool ReadFull(byte[] b, int n)
        {
            for (int got = 0; got < n;)
            {
                int r = net.Read(b, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        void Send()
        {
            var data = o.ToArray(); o.SetLength(0);
            const int max = 4096 - 8;
            for (int pos = 0; pos < data.Length || pos == 0;)
            {
                int n = Math.Min(max, data.Length - pos);
                bool last = pos + n >= data.Length;
                // Every packet carries a fixed SPID of 51 and is cut at 4096 bytes, whatever
                // packet size the client asked for in its login.
                var h = new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, ++packetId, 0 };
                net.Write(h, 0, 8); net.Write(data, pos, n);
                pos += n;
                if (last) break;
            }
            net.Flush();
        }

        // ---- writing tokens ----
        void B(int b) { o.WriteByte((byte)b); }
        void U16(int v) { B(v); B(v >> 8); }
        void U32(long v) { U16((int)v); U16((int)(v >> 16)); }
        void U64(long v) { U32(v); U32(v >> 32); }
        void Bytes(byte[] b) { o.Write(b, 0, b.Length); }
        void BVarChar(string s) { B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        void UsVarChar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        void Done(int token, int status, int cmd, long count) { B(token); U16(status); U16(cmd); U64(count); }

        public void Error(int number, string text)
        {
            var start = o.Length; B(0xAA); U16(0);
            U32(number); B(1); B(16); UsVarChar(text); BVarChar("STANDIN"); BVarChar(""); U32(1);
            Patch16(start + 1, (int)(o.Length - start - 3));
        }

        void Patch16(long at, int v)
        {
            var end = o.Position; o.Position = at; U16(v); o.Position = end;
        }

        void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            B(0xE3); U16(3 + newValue.Length + oldValue.Length); B(type);
            B(newValue.Length); Bytes(newValue); B(oldValue.Length); Bytes(oldValue);
        }

        void EnvChangeString(int type, string newValue)
        {
            var b = Encoding.Unicode.GetBytes(newValue);
            B(0xE3); U16(3 + b.Length); B(type); B(newValue.Length); Bytes(b); B(0);
        }

        // ---- requests ----
        void PreLogin()
        {
            // options: VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS
            byte[][] data = { new byte[] { 10, 0, 6, 0x40, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int off = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++) { B(i); B(off >> 8); B(off); B(0); B(data[i].Length); off += data[i].Length; }
            B(0xFF);
            foreach (var d in data) Bytes(d);
        }

        void Login(byte[] m)
        {
            // Only the database name is read from the login record; user name and password are not
            // checked, unlike SQL Server, and an empty name fails instead of falling back to a
            // default database.
            int dbOff = m[68] | m[69] << 8, dbLen = m[70] | m[71] << 8;
            string catalog = Encoding.Unicode.GetString(m, dbOff, dbLen * 2);
            try { db = new Db(catalog); }
            catch (Exception e)
            {
                Error(4060, "Cannot open database \"" + catalog + "\" requested by the login. " + e.Message);
                Done(0xFD, 2, 0, 0); return;
            }
            EnvChangeString(1, catalog);
            EnvChange(7, Collation, new byte[0]);
            EnvChangeString(4, "4096");
            var prog = Encoding.Unicode.GetBytes("Microsoft SQL Server");
            B(0xAD); U16(1 + 4 + 1 + prog.Length + 4); B(1); B(0x73); B(0x0B); B(0); B(3);
            B(prog.Length / 2); Bytes(prog); B(10); B(0); B(6); B(0x40);
            Done(0xFD, 0, 0, 0);
        }

        static int SkipAllHeaders(byte[] m) { return m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0; }

        void Batch(byte[] m)
        {
            int p = SkipAllHeaders(m);
            Execute(Encoding.Unicode.GetString(m, p, m.Length - p), new Dictionary<string, object>(), false);
        }

        void Rpc(byte[] m)
        {
            var r = new Reader(m) { Pos = SkipAllHeaders(m) };
            int nameLen = r.U16();
            string proc = nameLen == 0xFFFF ? "#" + r.U16() : r.Str(nameLen);
            r.U16(); // option flags
            var args = new List<KeyValuePair<string, object>>();
            while (r.Pos < m.Length && m[r.Pos] != 0x80 && m[r.Pos] != 0xFF)
            {
                // Parameter status flags are read and ignored, so output parameters behave as
                // inputs and their values are never sent back.
                string name = r.Str(r.Byte()); r.Byte(); // status flags
                args.Add(new KeyValuePair<string, object>(name, r.Value()));
            }
            // Only sp_executesql, by name or as procedure id 10, runs; any other stored procedure
            // fails with error 2812, where SQL Server would run it.
            if (proc != "#10" && !proc.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                Error(2812, "Could not find stored procedure '" + proc + "'."); Done(0xFE, 2, 0, 0); return;
            }
            var ps = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 2; i < args.Count; i++) ps[args[i].Key] = args[i].Value;
            Execute((string)args[0].Value, ps, true);
        }

        void Transaction(byte[] m)
        {
            int p = SkipAllHeaders(m);
            int request = m[p] | m[p + 1] << 8;
            var descriptor = new byte[] { 1, 0, 0, 0, 0, 0, 0, 0 };
            try
            {
                // Only begin, commit and rollback requests are handled, each with the fixed
                // descriptor 1; isolation level and transaction name are not applied, and save
                // points and other requests fail with error 3902.
                if (request == 5) { db.Run("BEGIN"); EnvChange(8, descriptor, new byte[0]); }
                else if (request == 7) { db.Run("COMMIT"); EnvChange(9, new byte[0], descriptor); }
                else if (request == 8) { db.Run("ROLLBACK"); EnvChange(10, new byte[0], descriptor); }
                else throw new Exception("Unsupported transaction request " + request);
                Done(0xFD, 0, 0, 0);
            }
            catch (Exception e) { Error(3902, e.Message); Done(0xFD, 2, 0, 0); }
        }

        /// <summary>Runs each statement of a batch; results in TDS tokens, failures as an ERROR token.</summary>
        void Execute(string sql, Dictionary<string, object> ps, bool rpc)
        {
            int done = rpc ? 0xFF : 0xFD;
            long mark = o.Length;
            try
            {
                foreach (var stmt in Translate.Split(sql))
                {
                    mark = o.Length;
                    var res = db.Execute(stmt, ps);
                    if (res == null) continue;
                    if (res.Columns != null) WriteResult(res);
                    Done(done, 0x11, res.Command, res.Count);
                }
                // The return status is always 0.
                if (rpc) { B(0x79); U32(0); }
                Done(rpc ? 0xFE : 0xFD, 0, 0, 0);
            }
            catch (Exception e)
            {
                o.SetLength(mark);   // drop a half-written result
                Console.Error.WriteLine("error: " + e.Message + "\n  in: " + sql);
                // SQLite failures are reported as 102, SQL Server's syntax-error number, and all
                // others as 50000, so the numbers differ from what SQL Server gives for the same
                // statement.
                Error(e is Mono.Data.Sqlite.SqliteException ? 102 : 50000, e.Message);
                Done(rpc ? 0xFE : 0xFD, 2, 0, 0);
            }
        }

        // ---- results ----
        void WriteResult(Result res)
        {
            B(0x81); U16(res.Columns.Count);
            foreach (var c in res.Columns)
            {
                U32(0); U16(1); B(c.Tds);
                switch (c.Tds)
                {
                    case 0x6A: B(17); B(c.Precision); B(c.Scale); break;
                    // datetime2 columns are always described with scale 7, whatever scale the
                    // schema declared.
                    case 0x2A: B(7); break;
                    case 0xE7: U16(c.Long ? 0xFFFF : 8000); Bytes(Collation); break;
                    case 0xA5: U16(c.Long ? 0xFFFF : 8000); break;
                    default: B(c.Size); break;
                }
                BVarChar(c.Name);
            }
            foreach (var row in res.Rows)
            {
                B(0xD1);
                for (int i = 0; i < row.Length; i++) WriteValue(res.Columns[i], row[i]);
            }
        }

        void WriteValue(Column c, object v)
        {
            bool isNull = v == null || v is DBNull;
            if (c.Tds == 0xE7 || c.Tds == 0xA5)
            {
                byte[] b = isNull ? null : c.Tds == 0xA5 ? (v as byte[] ?? Encoding.UTF8.GetBytes(Db.Text(v))) : Encoding.Unicode.GetBytes(Db.Text(v));
                if (!c.Long) { U16(b == null ? 0xFFFF : b.Length); if (b != null) Bytes(b); return; }
                if (b == null) { U64(-1); return; }
                U64(b.Length);
                if (b.Length > 0) { U32(b.Length); Bytes(b); }
                U32(0);
                return;
            }
            if (isNull) { B(0); return; }
            switch (c.Tds)
            {
                case 0x26: B(c.Size); var n = Convert.ToInt64(v); for (int i = 0; i < c.Size; i++) B((int)(n >> (8 * i))); break;
                case 0x68: B(1); B(Db.Bool(v) ? 1 : 0); break;
                case 0x6D:
                    var d = Convert.ToDouble(v);
                    B(c.Size); Bytes(c.Size == 4 ? BitConverter.GetBytes((float)d) : BitConverter.GetBytes(d)); break;
                case 0x24: B(16); Bytes(Db.Guid(v).ToByteArray()); break;
                case 0x6F:
                    {
                        var t = Db.Date(v); var ticks = (long)Math.Round(t.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        B(8); U32((t.Date - new DateTime(1900, 1, 1)).Days); U32(Math.Min(ticks, 25919999)); break;
                    }
                case 0x2A:
                    {
                        var t = Db.Date(v); B(8);
                        long time = t.TimeOfDay.Ticks; for (int i = 0; i < 5; i++) B((int)(time >> (8 * i)));
                        int days = (t.Date - DateTime.MinValue).Days; B(days); B(days >> 8); B(days >> 16); break;
                    }
                case 0x6A:
                    {
                        var x = Math.Round(Convert.ToDecimal(v, System.Globalization.CultureInfo.InvariantCulture), c.Scale);
                        x += new decimal(0, 0, 0, false, c.Scale);   // exactly Scale digits after the point
                        var bits = decimal.GetBits(x);
                        B(17); B(x < 0 ? 0 : 1); U32(bits[0]); U32(bits[1]); U32(bits[2]); U32(0); break;
                    }
            }
        }

        // ---- reading RPC parameters ----
        class Reader
        {
            readonly byte[] m; public int Pos;
            public Reader(byte[] m) { this.m = m; }
            public int Byte() { return m[Pos++]; }
            public int U16() { Pos += 2; return m[Pos - 2] | m[Pos - 1] << 8; }
            public byte[] Take(long n) { var b = new byte[n]; Array.Copy(m, Pos, b, 0, n); Pos += (int)n; return b; }
            public string Str(int chars) { var s = Encoding.Unicode.GetString(m, Pos, chars * 2); Pos += chars * 2; return s; }
            public long Int(int size) { long v = 0; for (int i = 0; i < size; i++) v |= (long)m[Pos + i] << (8 * i); Pos += size; return v; }

            /// <summary>A TYPE_INFO followed by its value, as a CLR value (null for NULL).</summary>
            public object Value()
            {
                int t = Byte();
                switch (t)
                {
                    case 0x1F: return null;
                    case 0x30: return Fixed(0x26, 1); case 0x34: return Fixed(0x26, 2);
                    case 0x38: return Fixed(0x26, 4); case 0x7F: return Fixed(0x26, 8);
                    case 0x32: return Fixed(0x68, 1); case 0x3B: return Fixed(0x6D, 4);
                    case 0x3E: return Fixed(0x6D, 8); case 0x3D: return Fixed(0x6F, 8);
                    case 0x3A: return Fixed(0x6F, 4); case 0x3C: return Fixed(0x6E, 8);
                    case 0x7A: return Fixed(0x6E, 4);
                    case 0x28: return Var(t, 0, Byte());
                    case 0x29: case 0x2A: case 0x2B: { int scale = Byte(); return Var(t, scale, Byte()); }
                    case 0x6A: case 0x6C: case 0x37: case 0x3F: { Byte(); Byte(); int scale = Byte(); return Var(0x6A, scale, Byte()); }
                    case 0xA5: case 0xA7: case 0xAD: case 0xAF: case 0xE7: case 0xEF:
                        {
                            int max = U16();
                            // The parameter's collation is skipped, and non-Unicode text is
                            // decoded as code page 1252 whatever collation the client sent.
                            if (t == 0xA7 || t == 0xAF || t == 0xE7 || t == 0xEF) Pos += 5;
                            byte[] b;
                            if (max == 0xFFFF) b = Plp();
                            else { int len = U16(); b = len == 0xFFFF ? null : Take(len); }
                            return Chars(t, b);
                        }
                    case 0x22: case 0x23: case 0x63:
                        {
                            Pos += 4; if (t != 0x22) Pos += 5;
                            long len = Int(4);
                            return Chars(t, len == 0xFFFFFFFF ? null : Take(len));
                        }
                    case 0xF1: Byte(); return Chars(0xE7, Plp());
                    default: Pos++; return Var(t, 0, Byte());   // the 1-byte-length types: GUID, INTN, BITN, FLTN, MONEYN, DATETIMN
                }
            }

            byte[] Plp()
            {
                long total = Int(8);
                if (total == -1) return null;
                var b = new MemoryStream();
                for (long chunk; (chunk = Int(4)) > 0;) b.Write(Take(chunk), 0, (int)chunk);
                return b.ToArray();
            }

            static object Chars(int t, byte[] b)
            {
                if (b == null) return null;
                if (t == 0xA5 || t == 0xAD || t == 0x22) return b;
                if (t == 0xE7 || t == 0xEF || t == 0x63) return Encoding.Unicode.GetString(b);
                if (Ansi == null) { try { Ansi = Encoding.GetEncoding(1252); } catch { Ansi = Encoding.GetEncoding("iso-8859-1"); } }
                return Ansi.GetString(b);
            }

            object Fixed(int t, int size) { return Var(t, 0, size); }

            object Var(int t, int scale, int len)
            {
                if (len == 0) return null;
                int start = Pos; Pos += len;
                Func<int, int, long> le = (at, n) => { long v = 0; for (int i = 0; i < n; i++) v |= (long)m[start + at + i] << (8 * i); return v; };
                switch (t)
                {
                    case 0x26: return len == 1 ? (object)(byte)m[start] : len == 2 ? (object)(short)le(0, 2) : len == 4 ? (object)(int)le(0, 4) : le(0, 8);
                    case 0x68: return m[start] != 0;
                    case 0x6D: return len == 4 ? BitConverter.ToSingle(m, start) : BitConverter.ToDouble(m, start);
                    case 0x6E: return len == 4 ? (int)le(0, 4) / 10000m : ((long)(int)le(0, 4) << 32 | (uint)le(4, 4)) / 10000m;
                    case 0x24: var g = new byte[16]; Array.Copy(m, start, g, 0, 16); return new Guid(g);
                    case 0x6F:
                        return len == 4 ? new DateTime(1900, 1, 1).AddDays(le(0, 2)).AddMinutes(le(2, 2))
                                        : new DateTime(1900, 1, 1).AddDays((int)le(0, 4)).AddTicks((long)Math.Round(le(4, 4) * TimeSpan.TicksPerSecond / 300.0));
                    case 0x28: return DateTime.MinValue.AddDays(le(0, 3));
                    case 0x29: case 0x2A: case 0x2B:
                        {
                            int tl = t == 0x29 ? len : t == 0x2A ? len - 3 : len - 5;
                            long ticks = le(0, tl); for (int i = scale; i < 7; i++) ticks *= 10;
                            if (t == 0x29) return new TimeSpan(ticks);
                            var dt = DateTime.MinValue.AddDays(le(tl, 3)).AddTicks(ticks);
                            return t == 0x2A ? dt : dt.AddMinutes((short)le(tl + 3, 2));   // datetimeoffset: kept as local value
                        }
                    case 0x6A:
                        {
                            var mag = new int[3];
                            for (int i = 0; i < 3 && 1 + 4 * i < len; i++) mag[i] = (int)le(1 + 4 * i, Math.Min(4, len - 1 - 4 * i));
                            return new decimal(mag[0], mag[1], mag[2], m[start] == 0, (byte)scale);
                        }
                }
                throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
            }
        }
    }
}
