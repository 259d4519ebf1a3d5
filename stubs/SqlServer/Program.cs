// Stand-in for SQL Server, for machines where SQL Server can't be had. It listens on
// 127.0.0.1:1433, where "Data Source=." connects, speaks the part of TDS that Mono's SqlClient
// uses (shared/TDS.md) and hands the SQL to SQLite: one file <data folder>/<database>.db.
// Only the T-SQL forms the project sends are translated; the rest goes to SQLite unchanged.
// Usage: SqlServer <data folder>
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

static class Program
{
    static string dataDir;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    const RegexOptions RX = RegexOptions.IgnoreCase | RegexOptions.Singleline;

    static void Main(string[] args)
    {
        dataDir = Path.GetFullPath(args.Length > 0 ? args[0] : "data");
        Directory.CreateDirectory(dataDir);
        Open("master", SqliteOpenMode.ReadWriteCreate).Dispose();
        var listener = new TcpListener(IPAddress.Loopback, 1433);
        listener.Start();
        Console.WriteLine("SQL Server stand-in on 127.0.0.1:1433, data in " + dataDir);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient client)
    {
        string loginDb = "master", currentDb = "master";
        try
        {
            using (client)
            {
                var stream = client.GetStream();
                while (true)
                {
                    var (type, status, data) = ReadMessage(stream);
                    if (data == null) return;
                    if ((status & 0x08) != 0) currentDb = loginDb;
                    var w = new BinaryWriter(new MemoryStream());
                    switch (type)
                    {
                        case 0x12:
                            w.Write(new byte[] { 0, 0, 0x0B, 0, 6, 1, 0, 0x11, 0, 1, 0xFF, 0x10, 0, 0x10, 0, 0, 0, 2 });
                            break;
                        case 0x10:
                            // Only the database name is read from the login, and the user name and
                            // password are never checked, so any login to an existing database
                            // succeeds. SQL Server rejects a login with bad credentials.
                            int off = BitConverter.ToUInt16(data, 68), len = BitConverter.ToUInt16(data, 70);
                            if (len > 0) loginDb = currentDb = Encoding.Unicode.GetString(data, off, len * 2);
                            if (!File.Exists(DbFile(currentDb)))
                            {
                                WriteError(w, 4060, "Cannot open database \"" + currentDb + "\" requested by the login. The login failed.");
                                WriteDone(w, 0xFD, 2, 0, 0);
                                // SQL Server ends the connection after a failed login.
                                Send(stream, ((MemoryStream)w.BaseStream).ToArray());
                                return;
                            }
                            w.Write(new byte[] { 0xE3, 8, 0, 7, 5 }); w.Write(Collation); w.Write((byte)0);
                            byte[] db = BVarchar(currentDb);
                            w.Write((byte)0xE3); w.Write((ushort)(1 + db.Length + 1)); w.Write((byte)1); w.Write(db); w.Write((byte)0);
                            byte[] prog = BVarchar("SqlServer stand-in");
                            w.Write((byte)0xAD); w.Write((ushort)(1 + 4 + prog.Length + 4));
                            w.Write(new byte[] { 1, 0x74, 0, 0, 4 }); w.Write(prog); w.Write(new byte[] { 0x10, 0, 0x10, 0 });
                            WriteDone(w, 0xFD, 0, 0, 0);
                            break;
                        case 0x01:
                            int skip = BitConverter.ToInt32(data, 0);
                            string sql = Encoding.Unicode.GetString(data, skip, data.Length - skip);
                            currentDb = Execute(w, sql, new List<SqliteParameter>(), currentDb, 0xFD);
                            break;
                        case 0x03:
                            var (stmt, parameters) = ParseRpc(data);
                            Execute(w, stmt, parameters, currentDb, 0xFF);
                            w.Write((byte)0x79); w.Write(0);
                            WriteDone(w, 0xFE, 0, 0, 0);
                            break;
                        // Any other message type, an attention (cancel) among them, gets no reply
                        // from this stub, whereas SQL Server answers a cancel with a DONE carrying
                        // the attention flag.
                        default:
                            continue;
                    }
                    Send(stream, ((MemoryStream)w.BaseStream).ToArray());
                }
            }
        }
        catch (Exception e)
        {
            // The client went away mid-request, or sent what this stand-in does not speak.
            if (!(e is IOException || e is SocketException || e is ObjectDisposedException)) Console.WriteLine(e.Message);
        }
    }

    static (byte, byte, byte[]) ReadMessage(Stream s)
    {
        var body = new MemoryStream();
        byte type = 0, first = 0;
        bool start = true;
        while (true)
        {
            byte[] head = ReadExact(s, 8);
            if (head == null) return (0, 0, null);
            if (start) { type = head[0]; first = head[1]; start = false; }
            int len = (head[2] << 8) | head[3];
            byte[] part = ReadExact(s, len - 8);
            if (part == null) return (0, 0, null);
            body.Write(part);
            if ((head[1] & 0x01) != 0) return (type, first, body.ToArray());
        }
    }

    static byte[] ReadExact(Stream s, int n)
    {
        var buf = new byte[n];
        for (int got = 0; got < n;)
        {
            int r = s.Read(buf, got, n - got);
            if (r <= 0) return null;
            got += r;
        }
        return buf;
    }

    static void Send(Stream s, byte[] payload)
    {
        const int max = 4096 - 8;
        byte id = 1;
        for (int pos = 0; pos < payload.Length || pos == 0; pos += max, id++)
        {
            int n = Math.Min(max, payload.Length - pos);
            bool last = pos + n >= payload.Length;
            s.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0x33, id, 0 });
            s.Write(payload, pos, n);
            if (last) break;
        }
        s.Flush();
    }

    static byte[] BVarchar(string s)
    {
        var b = Encoding.Unicode.GetBytes(s);
        return new[] { (byte)s.Length }.Concat(b).ToArray();
    }

    static void WriteDone(BinaryWriter w, byte token, ushort status, ushort cmd, long count)
    {
        w.Write(token); w.Write(status); w.Write(cmd); w.Write(count);
    }

    // sp_executesql: @stmt, @params (the declarations, not needed here), then the values.
    static (string, List<SqliteParameter>) ParseRpc(byte[] d)
    {
        var r = new BinaryReader(new MemoryStream(d));
        r.BaseStream.Position = r.ReadInt32();
        // Only sp_executesql called by its id is understood. A procedure called by name throws,
        // and that ends the connection, where SQL Server would run it.
        if (r.ReadUInt16() == 0xFFFF) r.ReadUInt16(); else throw new NotSupportedException("named procedure");
        r.ReadUInt16();
        var values = new List<(string, object)>();
        while (r.BaseStream.Position < d.Length)
        {
            string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            r.ReadByte();
            values.Add((name, ReadValue(r)));
        }
        var parameters = values.Skip(2).Select(v => new SqliteParameter(v.Item1.StartsWith("@") ? v.Item1 : "@" + v.Item1, v.Item2 ?? DBNull.Value)).ToList();
        return ((string)values[0].Item2, parameters);
    }

    static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0xE7:
                ushort max = r.ReadUInt16(); r.ReadBytes(5);
                if (max != 0xFFFF)
                {
                    ushort n = r.ReadUInt16();
                    return n == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(n));
                }
                if (r.ReadUInt64() == ulong.MaxValue) return null;
                var plp = new MemoryStream();
                for (uint chunk; (chunk = r.ReadUInt32()) != 0;) plp.Write(r.ReadBytes((int)chunk));
                return Encoding.Unicode.GetString(plp.ToArray());
            case 0x63:
                r.ReadUInt32(); r.ReadBytes(5);
                uint tlen = r.ReadUInt32();
                return tlen == uint.MaxValue ? null : Encoding.Unicode.GetString(r.ReadBytes((int)tlen));
            case 0x26:
            case 0x68:
            case 0x6F:
            case 0x6D:
                r.ReadByte();
                byte len = r.ReadByte();
                if (len == 0) return null;
                if (type == 0x6D) return len == 8 ? r.ReadDouble() : r.ReadSingle();
                if (type == 0x6F)
                {
                    var day = new DateTime(1900, 1, 1).AddDays(r.ReadInt32());
                    return day.AddMilliseconds(r.ReadUInt32() * 10 / 3.0).ToString("yyyy-MM-dd HH:mm:ss");
                }
                return len == 1 ? r.ReadByte() : len == 2 ? r.ReadInt16() : len == 4 ? r.ReadInt32() : r.ReadInt64();
            default:
                throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
        }
    }

    static string DbFile(string db) => Path.Combine(dataDir, db + ".db");

    static SqliteConnection Open(string db, SqliteOpenMode mode = SqliteOpenMode.ReadWrite)
    {
        var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = DbFile(db), Mode = mode, Pooling = false, DefaultTimeout = 30 }.ToString());
        c.Open();
        return c;
    }

    static string Unbracket(string name) => name.Trim().TrimStart('[').TrimEnd(']');

    // Runs one batch or one sp_executesql call and writes its tokens. Returns the current
    // database after it, which a batch keeps for the connection and a call drops.
    static string Execute(BinaryWriter w, string sql, List<SqliteParameter> parameters, string db, byte doneToken)
    {
        try
        {
            Match m;
            while ((m = Regex.Match(sql, @"^\s*use\s+(\[[^\]]+\]|\w+)\s*;?", RX)).Success)
            {
                db = Unbracket(m.Groups[1].Value);
                sql = sql.Substring(m.Length);
                if (!File.Exists(DbFile(db))) throw new Exception("Database '" + db + "' does not exist.");
            }
            if ((m = Regex.Match(sql, @"^\s*select\s+db_id\s*\(\s*N?'([^']*)'\s*\)\s*;?\s*$", RX)).Success)
            {
                // The id is the database's place among the sorted file names plus 5, so ids shift
                // when databases are created or dropped, unlike SQL Server's fixed database ids.
                var names = Directory.GetFiles(dataDir, "*.db").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToList();
                int index = names.FindIndex(n => string.Equals(n, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
                WriteResult(w, new[] { "" }, new[] { "int" }, new List<object[]> { new object[] { index < 0 ? null : (object)(long)(index + 5) } }, doneToken);
                WriteDone(w, doneToken, 0x10, 0, 0);
                return db;
            }
            if ((m = Regex.Match(sql, @"^\s*create\s+database\s+(\[[^\]]+\]|\w+)", RX)).Success)
            {
                string name = Unbracket(m.Groups[1].Value);
                if (File.Exists(DbFile(name))) throw new Exception("Database '" + name + "' already exists. Choose a different database name.");
                using (var c = Open(name, SqliteOpenMode.ReadWriteCreate)) new SqliteCommand("PRAGMA user_version = 1", c).ExecuteNonQuery();
                WriteDone(w, doneToken, 0, 0, 0);
                return db;
            }
            if ((m = Regex.Match(sql, @"^\s*drop\s+database\s+(\[[^\]]+\]|\w+)\s*;?\s*$", RX)).Success)
            {
                string name = Unbracket(m.Groups[1].Value);
                if (!File.Exists(DbFile(name))) throw new Exception("Cannot drop the database '" + name + "', because it does not exist.");
                File.Delete(DbFile(name));
                WriteDone(w, doneToken, 0, 0, 0);
                return db;
            }
            // Each batch opens its own SQLite file connection and disposes it afterwards, so
            // nothing begun in one batch, such as a transaction or temporary table, lasts into the
            // next, as it would on one SQL Server connection.
            using (var conn = Open(db))
            {
                sql = Translate(sql, db, conn);
                using var cmd = new SqliteCommand(sql, conn);
                cmd.Parameters.AddRange(parameters);
                using var reader = cmd.ExecuteReader();
                do
                {
                    if (reader.FieldCount == 0) continue;
                    var names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
                    var types = Enumerable.Range(0, reader.FieldCount).Select(i => { try { return reader.GetDataTypeName(i); } catch { return ""; } }).ToArray();
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        rows.Add(row);
                    }
                    WriteResult(w, names, types, rows, doneToken);
                } while (reader.NextResult());
                int affected = reader.RecordsAffected;
                WriteDone(w, doneToken, (ushort)(affected >= 0 ? 0x10 : 0), 0, Math.Max(affected, 0));
            }
        }
        catch (Exception e)
        {
            // Errors report 50000 plus the SQLite error code, at severity 16, rather than SQL
            // Server's own error numbers, so a caller testing for a specific SQL Server error
            // number will not see it.
            WriteError(w, e is SqliteException se ? se.SqliteErrorCode + 50000 : 50000, e.Message);
            WriteDone(w, doneToken, 2, 0, 0);
        }
        return db;
    }

    static string Translate(string sql, string db, SqliteConnection conn)
    {
        // Three-part names X.dbo.Y: the current database is main, another one is attached.
        sql = Regex.Replace(sql, @"(\[[^\]]+\]|\w+)\.(\[dbo\]|dbo)\.(\[[^\]]+\]|\w+)", m =>
        {
            string other = Unbracket(m.Groups[1].Value);
            if (string.Equals(other, db, StringComparison.OrdinalIgnoreCase)) return "main." + m.Groups[3].Value;
            if (!File.Exists(DbFile(other))) throw new Exception("Database '" + other + "' does not exist.");
            var attach = new SqliteCommand("ATTACH DATABASE @f AS [" + other + "]", conn);
            attach.Parameters.AddWithValue("@f", DbFile(other));
            try { attach.ExecuteNonQuery(); } catch (SqliteException) { /* attached already */ }
            return "[" + other + "]." + m.Groups[3].Value;
        }, RX);
        sql = Regex.Replace(sql, @"(\[dbo\]|\bdbo)\.", "", RX);
        sql = Regex.Replace(sql, @"INFORMATION_SCHEMA\.TABLES", "(SELECT name AS table_name FROM sqlite_master WHERE type IN ('table','view'))", RX);
        sql = Regex.Replace(sql, @"\btruncate\s+table\b", "DELETE FROM", RX);
        sql = Regex.Replace(sql, @"^\s*select\s+(.*?)\s+into\s+(\S+)\s+from\s", "CREATE TABLE $2 AS SELECT $1 FROM ", RX);
        sql = Regex.Replace(sql, @"(\bint\b|\[int\])\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+not\s+null)?(\s+primary\s+key)?", "INTEGER PRIMARY KEY AUTOINCREMENT", RX);
        sql = Regex.Replace(sql, @",\s*constraint\s+\S+\s+primary\s+key\s+(\w+\s*)?\([^)]*\)(\s*with\s*\([^)]*\))?(\s*on\s+\[primary\])?", "", RX);
        sql = Regex.Replace(sql, @"\(\s*max\s*\)", "", RX);
        sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
        sql = Regex.Replace(sql, @"\)(\s*(TEXTIMAGE_)?ON\s+\[PRIMARY\])+", ")", RX);
        return sql;
    }

    enum Kind { Int, BigInt, Float, Text }

    static Kind KindOf(string declared, List<object[]> rows, int col)
    {
        var values = rows.Select(r => r[col]).Where(v => v != null).ToList();
        declared = (declared ?? "").ToLowerInvariant();
        if (values.Count == 0)
        {
            if (declared.Contains("bigint")) return Kind.BigInt;
            if (declared.Contains("int") || declared.Contains("bit")) return Kind.Int;
            if (declared.Contains("real") || declared.Contains("float") || declared.Contains("double")) return Kind.Float;
            return Kind.Text;
        }
        if (values.Any(v => v is string || v is byte[])) return Kind.Text;
        if (values.Any(v => v is double)) return Kind.Float;
        if (declared.Contains("bigint") || values.Any(v => (long)v > int.MaxValue || (long)v < int.MinValue)) return Kind.BigInt;
        return Kind.Int;
    }

    static void WriteResult(BinaryWriter w, string[] names, string[] types, List<object[]> rows, byte doneToken)
    {
        var kinds = names.Select((_, i) => KindOf(types[i], rows, i)).ToArray();
        w.Write((byte)0x81); w.Write((ushort)names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            w.Write(0); w.Write((ushort)1);
            switch (kinds[i])
            {
                case Kind.Int: w.Write(new byte[] { 0x26, 4 }); break;
                case Kind.BigInt: w.Write(new byte[] { 0x26, 8 }); break;
                case Kind.Float: w.Write(new byte[] { 0x6D, 8 }); break;
                // Any value that is not an integer or a float, dates included, is described as
                // nvarchar of 8000 bytes, whatever type the column would have in SQL Server.
                default: w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(Collation); break;
            }
            w.Write(BVarchar(names[i]));
        }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                object v = row[i];
                switch (kinds[i])
                {
                    case Kind.Int: if (v == null) w.Write((byte)0); else { w.Write((byte)4); w.Write((int)(long)v); } break;
                    case Kind.BigInt: if (v == null) w.Write((byte)0); else { w.Write((byte)8); w.Write((long)v); } break;
                    case Kind.Float: if (v == null) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToDouble(v)); } break;
                    default:
                        if (v == null) { w.Write((ushort)0xFFFF); break; }
                        byte[] b = Encoding.Unicode.GetBytes(v is byte[] bytes ? Convert.ToBase64String(bytes) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                        w.Write((ushort)b.Length); w.Write(b);
                        break;
                }
            }
        }
        WriteDone(w, doneToken, 0x11, 0xC1, rows.Count);
    }

    static void WriteError(BinaryWriter w, int number, string message)
    {
        var body = new BinaryWriter(new MemoryStream());
        body.Write(number); body.Write((byte)1); body.Write((byte)16);
        body.Write((ushort)message.Length); body.Write(Encoding.Unicode.GetBytes(message));
        body.Write(BVarchar("SqlServer stand-in")); body.Write((byte)0); body.Write(1);
        byte[] b = ((MemoryStream)body.BaseStream).ToArray();
        w.Write((byte)0xAA); w.Write((ushort)b.Length); w.Write(b);
    }
}
