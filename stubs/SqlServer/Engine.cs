// Stand-in for SQL Server: runs the T-SQL the project sends on SQLite files, one file a database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>An error with its SQL Server number, sent back as an ERROR token.</summary>
    class SqlError : Exception
    {
        public readonly int Number;
        public readonly byte Class;
        public SqlError(int number, string message, byte cls = 16) : base(message) { Number = number; Class = cls; }
    }

    enum ColType { Int, TinyInt, BigInt, Bit, Float, Text }

    /// <summary>What one statement gave: a result set (Names, Types, Rows) or a row count.</summary>
    class Result
    {
        public string[] Names;
        public ColType[] Types;
        public List<object[]> Rows;
        public long Count = -1;
    }

    /// <summary>
    /// All sessions share one SQLite connection per database under one lock. Transactions are
    /// counted by nesting, so a session may commit inside another session's open transaction.
    /// </summary>
    class Engine
    {
        class Db { public SqliteConnection Conn; public int Depth; }
        class Proc { public List<KeyValuePair<string, string>> Params = new List<KeyValuePair<string, string>>(); public string Body; }

        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        readonly string dir_;
        readonly Dictionary<string, Db> dbs_ = new Dictionary<string, Db>();
        readonly object gate_ = new object();
        // stored procedures by "database.name"; each parameter with its default (null: none)
        readonly Dictionary<string, Proc> procs_ = new Dictionary<string, Proc>();

        public Engine(string dir)
        {
            dir_ = dir;
            Directory.CreateDirectory(dir);
        }

        string FileOf(string name) { return Path.Combine(dir_, name.ToLowerInvariant() + ".sqlite"); }

        bool IsMaster(string name) { return string.Equals(name, "master", StringComparison.OrdinalIgnoreCase); }

        public bool Exists(string name)
        {
            return IsMaster(name) || File.Exists(FileOf(name));
        }

        Db Get(string name)
        {
            name = name.ToLowerInvariant();
            Db db;
            if (!dbs_.TryGetValue(name, out db))
            {
                db = new Db { Conn = new SqliteConnection(IsMaster(name) ? "Data Source=:memory:" : "Data Source=" + FileOf(name) + ";Pooling=False") };
                db.Conn.Open();
                if (IsMaster(name)) Exec(db.Conn, "CREATE TABLE sysdatabases (name nvarchar(128) COLLATE NOCASE, dbid int)");
                dbs_[name] = db;
            }
            if (IsMaster(name))
            {
                // sysdatabases lists the database files of the data folder
                Exec(db.Conn, "DELETE FROM sysdatabases");
                // Only master is listed among the system databases, and files are numbered from 5
                // in the order Directory.GetFiles returns them, so an id can shift as files come
                // and go. SQL Server also lists tempdb, model and msdb with ids 2 to 4, and a
                // database keeps its id.
                int id = 4;
                Exec(db.Conn, "INSERT INTO sysdatabases VALUES ('master', 1)");
                foreach (string f in Directory.GetFiles(dir_, "*.sqlite"))
                    Exec(db.Conn, "INSERT INTO sysdatabases VALUES ($n, " + (++id) + ")", Path.GetFileNameWithoutExtension(f));
            }
            return db;
        }

        static void Exec(SqliteConnection conn, string sql, string arg = null)
        {
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                if (arg != null) cmd.Parameters.AddWithValue("$n", arg);
                cmd.ExecuteNonQuery();
            }
        }

        public void Begin(string database)
        {
            lock (gate_)
            {
                Db db = Get(database);
                if (db.Depth++ == 0) Exec(db.Conn, "BEGIN");
            }
        }

        public void End(string database, bool commit)
        {
            lock (gate_)
            {
                Db db = Get(database);
                // Unlike SQL Server, where ROLLBACK at any depth undoes the whole transaction,
                // only the outermost End reaches SQLite here. An End with no open transaction is
                // ignored, where SQL Server raises an error for a COMMIT or ROLLBACK without a
                // BEGIN.
                if (db.Depth == 0) return;
                // the outermost end decides; an inner rollback only leaves the nesting
                if (--db.Depth == 0) Exec(db.Conn, commit ? "COMMIT" : "ROLLBACK");
            }
        }

        /// <summary>Runs a batch statement by statement; stops at the first error.</summary>
        public List<Result> Run(string database, string batch, List<KeyValuePair<string, object>> args, out SqlError error)
        {
            List<Result> results = new List<Result>();
            error = null;
            lock (gate_)
            {
                foreach (string statement in Split(batch))
                {
                    try
                    {
                        results.Add(Statement(database, statement, args));
                    }
                    catch (SqlError e)
                    {
                        // Any error ends the batch here, while SQL Server by default goes on with
                        // the next statement after statement-level errors such as a constraint
                        // violation.
                        error = e;
                        break;
                    }
                    catch (SqliteException e)
                    {
                        error = Map(e);
                        break;
                    }
                    catch (Exception e)
                    {
                        error = new SqlError(50000, e.Message);
                        break;
                    }
                }
            }
            return results;
        }

        Result Statement(string database, string sql, List<KeyValuePair<string, object>> args)
        {
            Match m = Regex.Match(sql, @"^(CREATE|DROP)\s+DATABASE\s+\[?(\w+)\]?$", I);
            if (m.Success)
            {
                string name = m.Groups[2].Value;
                bool create = m.Groups[1].Value.Equals("CREATE", StringComparison.OrdinalIgnoreCase);
                if (create == Exists(name))
                    throw create ? new SqlError(1801, "Database '" + name + "' already exists. Choose a different database name.")
                                 : new SqlError(3701, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.", 11);
                if (create) Get(name);
                else
                {
                    Db db;
                    if (dbs_.TryGetValue(name.ToLowerInvariant(), out db)) db.Conn.Dispose();
                    dbs_.Remove(name.ToLowerInvariant());
                    File.Delete(FileOf(name));
                }
                return new Result();
            }

            m = Regex.Match(sql, @"^CREATE\s+PROC(EDURE)?\s+(\[?dbo\]?\.)?\[?(\w+)\]?(.*?)\s+AS\s+(.+)$", I);
            if (m.Success)
            {
                // the body is kept as it is and run when the procedure is called
                Proc proc = new Proc { Body = m.Groups[5].Value };
                foreach (Match p in Regex.Matches(m.Groups[4].Value, @"(@\w+)[^,=]*(=\s*('[^']*'|[^,\s]+))?", I))
                    proc.Params.Add(new KeyValuePair<string, string>(p.Groups[1].Value, p.Groups[3].Success ? p.Groups[3].Value : null));
                // Procedures live only in this dictionary: they are gone with the Engine and DROP
                // DATABASE leaves them. A second CREATE of the same name replaces the first, where
                // SQL Server stores procedures in the database and rejects the duplicate with
                // error 2714.
                procs_[(database + "." + m.Groups[3].Value).ToLowerInvariant()] = proc;
                return new Result();
            }

            string text = Translate(sql);
            if (text == null) return new Result();
            using (SqliteCommand cmd = Get(database).Conn.CreateCommand())
            {
                cmd.CommandText = text;
                foreach (KeyValuePair<string, object> a in args)
                    if (a.Key.Length > 0)
                        cmd.Parameters.AddWithValue(a.Key, a.Value ?? DBNull.Value);
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    Result res = new Result();
                    if (r.FieldCount == 0)
                    {
                        if (Regex.IsMatch(text, @"^\s*(INSERT|UPDATE|DELETE)\b", I)) res.Count = r.RecordsAffected;
                        return res;
                    }
                    res.Names = new string[r.FieldCount];
                    string[] declared = new string[r.FieldCount];
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        res.Names[i] = r.GetName(i);
                        declared[i] = r.GetDataTypeName(i).ToLowerInvariant();
                    }
                    res.Rows = new List<object[]>();
                    while (r.Read())
                    {
                        object[] row = new object[r.FieldCount];
                        r.GetValues(row);
                        res.Rows.Add(row);
                    }
                    res.Count = res.Rows.Count;
                    res.Types = new ColType[r.FieldCount];
                    for (int i = 0; i < r.FieldCount; i++) res.Types[i] = TypeOf(declared[i], res.Rows, i);
                    foreach (object[] row in res.Rows)
                        for (int i = 0; i < row.Length; i++) row[i] = row[i] is DBNull ? null : Typed(res.Types[i], row[i]);
                    return res;
                }
            }
        }

        /// <summary>Runs a stored procedure's body with its parameters; a missing one takes its default.</summary>
        public List<Result> Call(string database, string name, List<KeyValuePair<string, object>> args, out SqlError error)
        {
            Proc proc;
            lock (gate_)
            {
                if (!procs_.TryGetValue((database + "." + name).ToLowerInvariant(), out proc))
                {
                    error = new SqlError(2812, "Could not find stored procedure '" + name + "'.");
                    return new List<Result>();
                }
            }
            List<KeyValuePair<string, object>> bound = new List<KeyValuePair<string, object>>();
            foreach (KeyValuePair<string, string> p in proc.Params)
            {
                KeyValuePair<string, object> a = args.Find(x => string.Equals(x.Key, p.Key, StringComparison.OrdinalIgnoreCase));
                if (a.Key != null) bound.Add(a);
                else if (p.Value != null) bound.Add(new KeyValuePair<string, object>(p.Key, p.Value.Equals("NULL", StringComparison.OrdinalIgnoreCase) ? null : p.Value.Trim('\'')));
                else
                {
                    error = new SqlError(201, "Procedure or function '" + name + "' expects parameter '" + p.Key + "', which was not supplied.");
                    return new List<Result>();
                }
            }
            return Run(database, proc.Body, bound, out error);
        }

        /// <summary>The wire type follows the declared T-SQL type; expressions go by their values.</summary>
        static ColType TypeOf(string declared, List<object[]> rows, int i)
        {
            switch (declared)
            {
                case "tinyint": return ColType.TinyInt;
                case "bigint": return ColType.BigInt;
                case "bit": return ColType.Bit;
                case "varchar": case "nvarchar": case "char": case "nchar": case "text": case "ntext": return ColType.Text;
                case "real": case "float": return ColType.Float;
            }
            ColType t = ColType.Int;
            foreach (object[] row in rows)
            {
                object v = row[i];
                if (v is string) return ColType.Text;
                if (v is double) return ColType.Float;
                if (v is long && ((long)v > int.MaxValue || (long)v < int.MinValue)) t = ColType.BigInt;
            }
            return t;
        }

        static object Typed(ColType type, object v)
        {
            switch (type)
            {
                case ColType.Int: return Convert.ToInt32(v);
                case ColType.TinyInt: return Convert.ToByte(v);
                case ColType.BigInt: return Convert.ToInt64(v);
                case ColType.Bit: return Convert.ToInt64(v) != 0;
                case ColType.Float: return Convert.ToDouble(v);
            }
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        static SqlError Map(SqliteException e)
        {
            string msg = Regex.Replace(e.Message, @"^SQLite Error \d+: '(.*)'\.$", "$1", RegexOptions.Singleline);
            if (msg.Contains("no such table")) return new SqlError(208, "Invalid object name (" + msg + ").");
            if (msg.Contains("no such column")) return new SqlError(207, "Invalid column name (" + msg + ").");
            if (msg.Contains("already exists")) return new SqlError(2714, "There is already an object of that name (" + msg + ").");
            if (msg.Contains("UNIQUE constraint")) return new SqlError(2627, "Violation of PRIMARY KEY constraint (" + msg + ").", 14);
            if (msg.Contains("NOT NULL constraint")) return new SqlError(515, "Cannot insert the value NULL (" + msg + ").");
            // Every other SQLite error is reported as syntax error 102, even where SQL Server
            // would give another number.
            return new SqlError(102, "Incorrect syntax (" + msg + ").", 15);
        }

        /// <summary>Splits a batch at the semicolons that stand outside quotes.</summary>
        static IEnumerable<string> Split(string batch)
        {
            bool quoted = false;
            int start = 0;
            for (int i = 0; i <= batch.Length; i++)
            {
                if (i < batch.Length && batch[i] == '\'') quoted = !quoted;
                if (i == batch.Length || (batch[i] == ';' && !quoted))
                {
                    string s = batch.Substring(start, i - start).Trim();
                    if (s.Length > 0) yield return s;
                    start = i + 1;
                }
            }
        }

        /// <summary>
        /// Rewrites only the T-SQL this project sends into SQLite. Returns null for statements
        /// SQLite has no use for (foreign keys added after the table).
        /// </summary>
        static string Translate(string s)
        {
            Match m = Regex.Match(s, @"^IF\s+EXISTS\s*(\(.*\))\s*SELECT\s+1\s+ELSE\s+SELECT\s+0$", I);
            if (m.Success) return "SELECT CASE WHEN EXISTS " + m.Groups[1].Value + " THEN 1 ELSE 0 END";
            // Any ALTER TABLE that names a constraint is skipped, so such constraints are never
            // checked, whereas SQL Server enforces them.
            if (Regex.IsMatch(s, @"^ALTER\s+TABLE\s.*\bCONSTRAINT\b", I)) return null;
            // T-SQL has no LIMIT clause (SQLite's, which TOP becomes below)
            if (Regex.IsMatch(s, @"\bLIMIT\s+\d", I)) throw new SqlError(102, "Incorrect syntax near 'LIMIT'.", 15);

            s = Regex.Replace(s, @"\[dbo\]\.", "", I);
            s = Regex.Replace(s, @"\bON\s+\[PRIMARY\]", "", I);
            s = Regex.Replace(s, @"\bWITH\s*\(\s*(PAD_INDEX|IGNORE_DUP_KEY)[^)]*\)", "", I);
            s = Regex.Replace(s, @"\b(NON)?CLUSTERED\b", "", I);
            s = Regex.Replace(s, @"\bINCLUDE\s*\([^)]*\)", "", I);
            s = Regex.Replace(s, @"\(\s*MAX\s*\)", "", I);
            s = Regex.Replace(s, @"\[(int|tinyint|bit|bigint|n?varchar|n?text)\]", "$1", I);
            if (Regex.IsMatch(s, @"^CREATE\s+TABLE\b", I))
            {
                if (Regex.IsMatch(s, @"\bIDENTITY\s*\(\s*1\s*,\s*1\s*\)", I))
                {
                    s = Regex.Replace(s, @"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "integer PRIMARY KEY AUTOINCREMENT", I);
                    s = Regex.Replace(s, @",?\s*CONSTRAINT\s+\[?\w+\]?\s+PRIMARY\s+KEY\s*\([^)]*\)", "", I);
                }
                // SQL Server's default collation compares text case-insensitively
                s = Regex.Replace(s, @"\b(n?varchar|n?text)\b(\s*\(\s*\d+\s*\))?", "$0 COLLATE NOCASE", I);
                s = Regex.Replace(s, @",\s*\)", ")");
            }
            s = Regex.Replace(s, @"\bDATALENGTH\s*\(", "LENGTH(", I);
            s = Regex.Replace(s, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", I);
            s = Regex.Replace(s, @"\b(\d+)(and|or)\b", "$1 $2", I);

            // TOP n / TOP(n) / TOP(@p) becomes LIMIT n (or @p) at the end of the same SELECT
            for (m = Regex.Match(s, @"\bTOP\s*\(?\s*(\d+|@\w+)\s*\)?", I); m.Success; m = Regex.Match(s, @"\bTOP\s*\(?\s*(\d+|@\w+)\s*\)?", I))
            {
                s = s.Remove(m.Index, m.Length);
                int end = m.Index, depth = 0;
                bool quoted = false;
                for (; end < s.Length; end++)
                {
                    char c = s[end];
                    if (c == '\'') quoted = !quoted;
                    if (quoted) continue;
                    if (c == '(') depth++;
                    if (c == ')' && depth-- == 0) break;
                }
                s = s.Insert(end, " LIMIT " + m.Groups[1].Value + " ");
            }
            return s;
        }
    }
}
