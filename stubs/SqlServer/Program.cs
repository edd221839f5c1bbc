// Stand-in for SQL Server: a TDS 7.4 server on 127.0.0.1 for System.Data.SqlClient (no encryption).
// Usage: SqlServer [port=1433] [dataFolder=sqldata] [login=sa] [password=] [script.sql ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            Engine engine = new Engine(args.Length > 1 ? args[1] : "sqldata");
            string login = args.Length > 2 ? args[2] : "sa";
            string password = args.Length > 3 ? args[3] : "";
            for (int i = 4; i < args.Length; i++) Load(engine, args[i]);
            // The listener binds to the loopback address only, so only clients on the same machine
            // can connect; SQL Server listens on the addresses its network configuration names.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, engine, login, password).Run()) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Runs a T-SQL script at start, batch by batch (split at GO lines, USE switches the
        /// database); a batch that fails, e.g. as its database exists already, is reported and skipped.
        /// </summary>
        static void Load(Engine engine, string script)
        {
            string database = "master";
            foreach (string batch in Regex.Split(Regex.Replace(File.ReadAllText(script), @"^\s*--.*$", "", RegexOptions.Multiline), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                Match use = Regex.Match(batch, @"^\s*USE\s+\[?(\w+)\]?\s*$", RegexOptions.IgnoreCase);
                SqlError error = null;
                if (use.Success) database = use.Groups[1].Value;
                else if (batch.Trim().Length > 0) engine.Run(database, batch, new List<KeyValuePair<string, object>>(), out error);
                if (error != null) Console.WriteLine(script + ": " + error.Message);
            }
        }
    }

    /// <summary>Token writer: little-endian values and the TDS string forms.</summary>
    class W : BinaryWriter
    {
        public W() : base(new MemoryStream(), Encoding.Unicode) { }
        public void BStr(string s) { Write((byte)s.Length); Write(Encoding.Unicode.GetBytes(s)); }
        public void UsStr(string s) { Write((ushort)s.Length); Write(Encoding.Unicode.GetBytes(s)); }
        public byte[] Bytes() { return ((MemoryStream)BaseStream).ToArray(); }
        /// <summary>A token whose body starts with its USHORT length.</summary>
        public void Sized(byte token, Action<W> body)
        {
            W w = new W();
            body(w);
            byte[] b = w.Bytes();
            Write(token);
            Write((ushort)b.Length);
            Write(b);
        }
    }

    class Session
    {
        // SQL_Latin1_General_CP1_CI_AS
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly Encoding Latin1 = Encoding.Latin1;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;

        readonly TcpClient client_;
        readonly Stream stream_;
        readonly Engine engine_;
        readonly string login_, password_;
        int packetSize_ = 4096, handles_;
        string database_ = "master";
        bool inTransaction_;
        long transactionId_;
        static long lastTransaction_;

        public Session(TcpClient client, Engine engine, string login, string password)
        {
            client_ = client;
            stream_ = client.GetStream();
            engine_ = engine;
            login_ = login;
            password_ = password;
        }

        public void Run()
        {
            try
            {
                byte type, status;
                byte[] message;
                while ((message = Receive(out type, out status)) != null)
                {
                    // a pooled connection comes back with "reset": its open transaction ends
                    if ((status & 0x08) != 0) EndTransaction(false);
                    switch (type)
                    {
                        case 18: PreLogin(); break;
                        case 16: if (!Login(message)) return; break;
                        case 1: Batch(message); break;
                        case 3: Rpc(message); break;
                        case 14: TransactionRequest(message); break;
                        // An attention packet is only acknowledged. Each request has finished
                        // before the next packet is read, so there is never running work to
                        // cancel, as SQL Server would cancel it.
                        case 6: W w = new W(); Done(w, 0xFD, DoneAttn, 0, 0); Send(w); break;
                    }
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException)) Console.Error.WriteLine(e);
            }
            finally
            {
                EndTransaction(false);
                client_.Close();
            }
        }

        byte[] Receive(out byte type, out byte status)
        {
            MemoryStream message = new MemoryStream();
            type = status = 0;
            byte[] header = new byte[8];
            for (bool first = true; ; first = false)
            {
                if (!ReadExactly(header)) return null;
                if (first) { type = header[0]; status = header[1]; }
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(body)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        bool ReadExactly(byte[] buffer)
        {
            for (int n = 0, r; n < buffer.Length; n += r)
                if ((r = stream_.Read(buffer, n, buffer.Length - n)) <= 0) return false;
            return true;
        }

        /// <summary>Sends a reply as tabular-result packets no bigger than the negotiated size.</summary>
        void Send(W w)
        {
            byte[] data = w.Bytes();
            int chunk = packetSize_ - 8;
            byte id = 1;
            for (int offset = 0; ; offset += chunk)
            {
                int n = Math.Min(chunk, data.Length - offset);
                bool last = offset + n >= data.Length;
                byte[] packet = new byte[n + 8];
                packet[0] = 4;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[5] = 0x33;
                packet[6] = id++;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                stream_.Write(packet, 0, packet.Length);
                if (last) break;
            }
        }

        void PreLogin()
        {
            // options VERSION, ENCRYPTION (not supported), INSTOPT, MARS (off), then their data
            byte[] options = { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
                               15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 };
            W w = new W();
            w.Write(options);
            Send(w);
        }

        bool Login(byte[] m)
        {
            packetSize_ = Math.Max(512, Math.Min(32767, BitConverter.ToInt32(m, 8)));
            string user = LoginString(m, 40);
            byte[] password = new byte[BitConverter.ToUInt16(m, 46) * 2];
            Buffer.BlockCopy(m, BitConverter.ToUInt16(m, 44), password, 0, password.Length);
            for (int i = 0; i < password.Length; i++)
            {
                int b = password[i] ^ 0xA5;
                password[i] = (byte)((b << 4) | (b >> 4));
            }
            string database = LoginString(m, 68);
            W w = new W();
            if (!string.Equals(user, login_, StringComparison.OrdinalIgnoreCase) || Encoding.Unicode.GetString(password) != password_)
            {
                Error(w, new SqlError(18456, "Login failed for user '" + user + "'.", 14));
                Done(w, 0xFD, DoneError, 0, 0);
                Send(w);
                return false;
            }
            if (database.Length > 0 && !engine_.Exists(database))
            {
                Error(w, new SqlError(4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.", 11));
                Done(w, 0xFD, DoneError, 0, 0);
                Send(w);
                return false;
            }
            if (database.Length > 0) database_ = database;
            w.Sized(0xE3, b => { b.Write((byte)1); b.BStr(database_); b.BStr("master"); });
            w.Sized(0xE3, b => { b.Write((byte)7); b.Write((byte)5); b.Write(Collation); b.Write((byte)0); });
            w.Sized(0xE3, b => { b.Write((byte)4); b.BStr(packetSize_.ToString()); b.BStr(packetSize_.ToString()); });
            w.Sized(0xAD, b =>
            {
                b.Write((byte)1);
                b.Write(new byte[] { 0x74, 0, 0, 4 });
                b.BStr("SQL Server stand-in");
                b.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            });
            Done(w, 0xFD, 0, 0, 0);
            Send(w);
            return true;
        }

        static string LoginString(byte[] m, int at)
        {
            return Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
        }

        static BinaryReader AfterHeaders(byte[] m)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(m), Encoding.Unicode);
            r.BaseStream.Position = r.ReadUInt32();
            return r;
        }

        void Batch(byte[] m)
        {
            // The ALL_HEADERS block is skipped by its total length and never read, so the
            // transaction descriptor a client sends has no effect here. SQL Server checks it
            // against the session's transaction.
            BinaryReader r = AfterHeaders(m);
            string sql = Encoding.Unicode.GetString(r.ReadBytes(m.Length - (int)r.BaseStream.Position));
            SqlError error;
            List<Result> results = engine_.Run(database_, sql, new List<KeyValuePair<string, object>>(), out error);
            W w = new W();
            Results(w, results, error, 0xFD);
            if (error != null || results.Count == 0) Done(w, 0xFD, error != null ? DoneError : (ushort)0, 0, 0);
            Send(w);
        }

        /// <summary>sp_executesql (10), sp_prepexec (13) and procedures called by name (CREATE PROCEDURE).</summary>
        void Rpc(byte[] m)
        {
            BinaryReader r = AfterHeaders(m);
            ushort nameLength = r.ReadUInt16();
            int procId = nameLength == 0xFFFF ? r.ReadUInt16() : 0;
            string name = nameLength == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16();
            List<KeyValuePair<string, object>> ps = new List<KeyValuePair<string, object>>();
            while (r.BaseStream.Position < m.Length)
            {
                string pname = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                // The parameter status byte is read and dropped, so output parameters never come
                // back in a RETURNVALUE token, as they would from SQL Server. Only the sp_prepexec
                // handle is returned.
                r.ReadByte();
                ps.Add(new KeyValuePair<string, object>(pname, ReadValue(r)));
            }
            W w = new W();
            SqlError error = null;
            // Of the procedures called by number, only 10 and 13 run; any other, such as 12, gives
            // error 2812 with the number in the name. sp_prepexec returns a new handle each time
            // but stores no statement, so that handle cannot be run later, unlike in SQL Server.
            int sqlAt = name != null || procId == 10 ? 0 : procId == 13 ? 2 : -1;
            if (sqlAt < 0)
                error = new SqlError(2812, "Could not find stored procedure '" + (name ?? "#" + procId) + "'.");
            else
            {
                List<Result> results = name != null ? engine_.Call(database_, name, ps, out error)
                    : engine_.Run(database_, (string)ps[sqlAt].Value, ps.GetRange(sqlAt + 1, ps.Count - sqlAt - 1), out error);
                Results(w, results, error, 0xFF);
            }
            if (error == null && procId == 13)
            {
                // RETURNVALUE: the @handle output parameter
                w.Write((byte)0xAC);
                w.Write((ushort)0);
                w.BStr("");
                w.Write((byte)1);
                w.Write(0);
                w.Write((ushort)0);
                w.Write((byte)0x26);
                w.Write((byte)4);
                w.Write((byte)4);
                w.Write(++handles_);
            }
            if (error == null)
            {
                w.Write((byte)0x79);
                w.Write(0);
            }
            else if (sqlAt < 0) Error(w, error);
            Done(w, 0xFE, error == null ? (ushort)0 : DoneError, 0, 0);
            Send(w);
        }

        /// <summary>Reads one RPC parameter value after its TYPE_INFO.</summary>
        static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            int n;
            switch (type)
            {
                case 0x30: return r.ReadByte();
                case 0x32: return r.ReadByte() != 0;
                case 0x34: return r.ReadInt16();
                case 0x38: return r.ReadInt32();
                case 0x7F: return r.ReadInt64();
                case 0x26: // INTN
                    r.ReadByte();
                    n = r.ReadByte();
                    return n == 0 ? null : n == 1 ? r.ReadByte() : n == 2 ? r.ReadInt16() : n == 4 ? (object)r.ReadInt32() : r.ReadInt64();
                case 0x68: // BITN
                    r.ReadByte();
                    return r.ReadByte() == 0 ? null : (object)(r.ReadByte() != 0);
                case 0x6D: // FLTN
                    r.ReadByte();
                    n = r.ReadByte();
                    return n == 0 ? null : n == 4 ? r.ReadSingle() : (object)r.ReadDouble();
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: // NVARCHAR, NCHAR, VARCHAR, CHAR
                {
                    ushort max = r.ReadUInt16();
                    r.ReadBytes(5);
                    byte[] b = max == 0xFFFF ? ReadPlp(r) : (n = r.ReadUInt16()) == 0xFFFF ? null : r.ReadBytes(n);
                    return b == null ? null : (type == 0xE7 || type == 0xEF ? Encoding.Unicode : Latin1).GetString(b);
                }
                case 0x23: case 0x63: // TEXT, NTEXT
                {
                    r.ReadInt32();
                    r.ReadBytes(5);
                    n = r.ReadInt32();
                    return n == -1 ? null : (type == 0x63 ? Encoding.Unicode : Latin1).GetString(r.ReadBytes(n));
                }
            }
            // This exception ends the whole connection through the catch in Run. SQL Server
            // accepts further parameter types, such as date and time, decimal, binary and
            // uniqueidentifier.
            throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
        }

        static byte[] ReadPlp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            MemoryStream b = new MemoryStream();
            for (uint n; (n = r.ReadUInt32()) != 0; ) b.Write(r.ReadBytes((int)n), 0, (int)n);
            return b.ToArray();
        }

        /// <summary>Transaction-manager requests: begin (5), commit (7), rollback (8).</summary>
        void TransactionRequest(byte[] m)
        {
            BinaryReader r = AfterHeaders(m);
            ushort request = r.ReadUInt16();
            W w = new W();
            if (request == 5)
            {
                EndTransaction(false);
                engine_.Begin(database_);
                inTransaction_ = true;
                transactionId_ = Interlocked.Increment(ref lastTransaction_);
                w.Sized(0xE3, b => { b.Write((byte)8); b.Write((byte)8); b.Write(transactionId_); b.Write((byte)0); });
            }
            else if (request == 7 || request == 8)
            {
                EndTransaction(request == 7);
                w.Sized(0xE3, b => { b.Write((byte)(request == 7 ? 9 : 10)); b.Write((byte)0); b.Write((byte)8); b.Write(transactionId_); });
            }
            Done(w, 0xFD, 0, 0, 0);
            Send(w);
        }

        void EndTransaction(bool commit)
        {
            if (!inTransaction_) return;
            inTransaction_ = false;
            engine_.End(database_, commit);
        }

        /// <summary>Writes each statement's result set or row count, then the error if any.</summary>
        void Results(W w, List<Result> results, SqlError error, byte doneToken)
        {
            for (int i = 0; i < results.Count; i++)
            {
                Result res = results[i];
                if (res.Names != null) ResultSet(w, res);
                ushort more = (ushort)(i < results.Count - 1 || error != null || doneToken == 0xFF ? DoneMore : 0);
                Done(w, doneToken, (ushort)((res.Count >= 0 ? DoneCount : 0) | more), (ushort)(res.Names != null ? 0xC1 : 0), res.Count);
            }
            if (error != null) Error(w, error);
        }

        static void ResultSet(W w, Result res)
        {
            w.Write((byte)0x81);
            w.Write((ushort)res.Names.Length);
            for (int i = 0; i < res.Names.Length; i++)
            {
                w.Write(0);
                w.Write((ushort)1); // nullable
                // Every column is reported as nullable with user type 0, and text columns always
                // as nvarchar(max), whatever the statement declared. SQL Server reports each
                // column's real type, length and nullability.
                switch (res.Types[i])
                {
                    case ColType.Int: w.Write((byte)0x26); w.Write((byte)4); break;
                    case ColType.TinyInt: w.Write((byte)0x26); w.Write((byte)1); break;
                    case ColType.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
                    case ColType.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                    case ColType.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                    case ColType.Text: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
                }
                w.BStr(res.Names[i]);
            }
            foreach (object[] row in res.Rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    object v = row[i];
                    if (res.Types[i] == ColType.Text)
                    {
                        // PLP: total length, one chunk, terminator; all ones is NULL
                        byte[] text = v == null ? null : Encoding.Unicode.GetBytes((string)v);
                        w.Write(text == null ? ulong.MaxValue : (ulong)text.Length);
                        if (text != null && text.Length > 0) { w.Write(text.Length); w.Write(text); }
                        if (text != null) w.Write(0);
                        continue;
                    }
                    byte[] b = v == null ? new byte[0] : v is int ? BitConverter.GetBytes((int)v) : v is long ? BitConverter.GetBytes((long)v)
                             : v is double ? BitConverter.GetBytes((double)v) : v is bool ? new[] { (byte)((bool)v ? 1 : 0) } : new[] { (byte)v };
                    w.Write((byte)b.Length);
                    w.Write(b);
                }
            }
        }

        static void Done(W w, byte token, ushort status, ushort command, long count)
        {
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(count < 0 ? 0 : count);
        }

        static void Error(W w, SqlError e)
        {
            w.Sized(0xAA, b =>
            {
                b.Write(e.Number);
                b.Write((byte)1);
                b.Write(e.Class);
                b.UsStr(e.Message);
                b.BStr("127.0.0.1");
                b.BStr("");
                b.Write(1);
            });
        }
    }
}
