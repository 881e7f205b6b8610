// Stand-in for Microsoft SQL Server: a TDS 7.4 server on loopback, with only what Mono's SqlClient
// needs (PRELOGIN without encryption, LOGIN7, SQL batches, RPC, transactions, attention). Each
// connection works on a Database, a SQLite file in the data folder.
// Start: dotnet run --project stubs/SqlServer -- --password PASSWORD [--login sa] [--port 1433]
//        [--data data] [--year 2008]; --port 0 takes a free port. It prints the port it listens on.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var settings = new Dictionary<string, string> { ["port"] = "1433", ["data"] = "data", ["login"] = "sa", ["year"] = "2008" };
            for (int i = 0; i + 1 < args.Length; i += 2)
                settings[args[i].TrimStart('-')] = args[i + 1];
            if (!settings.ContainsKey("password"))
            {
                Console.Error.WriteLine("usage: SqlServer --password PASSWORD [--login sa] [--port 1433] [--data data] [--year 2008]");
                return 2;
            }
            Directory.CreateDirectory(settings["data"]);
            if (!Database.Exists(settings["data"], "master"))
                new Database(settings["data"], "master", "").Dispose();

            var listener = new TcpListener(IPAddress.Loopback, int.Parse(settings["port"]));
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1," + ((IPEndPoint)listener.LocalEndpoint).Port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, settings).Run()) { IsBackground = true }.Start();
            }
        }
    }

    public class Session
    {
        /// <summary>
        /// Packets are always 4096 bytes and the packet size asked for in LOGIN7 is not read,
        /// whereas SQL Server agrees to the size the client asks for within its limits.
        /// </summary>
        private const int PacketSize = 4096;
        private const ushort DoneMore = 0x1, DoneError = 0x2, DoneCount = 0x10, DoneAttention = 0x20;
        private const ushort CurCmdSelect = 0xC1;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly TcpClient _Client;
        private readonly Stream _Stream;
        private readonly Dictionary<string, string> _Settings;
        private readonly MemoryStream _Out = new MemoryStream();
        private readonly BinaryWriter _W;
        private Database _Db;
        private long _Transaction;

        public Session(TcpClient client, Dictionary<string, string> settings)
        {
            _Client = client;
            _Stream = client.GetStream();
            _Settings = settings;
            _W = new BinaryWriter(_Out, Encoding.Unicode);
        }

        public void Run()
        {
            try
            {
                byte type, status;
                byte[] message;
                while ((message = Read(out type, out status)) != null)
                {
                    // A connection taken again from the client's pool asks for a reset first.
                    if ((status & 0x08) != 0 && _Db != null && _Db.InTransaction)
                        _Db.Run("ROLLBACK");
                    if (type == 0x11) continue; // SqlClient's answer to the last SSPI token
                    // Attention only gets a DONE with the attention flag. Each request is answered
                    // in full before the next message is read, so nothing is cancelled, whereas
                    // SQL Server stops the running batch.
                    if (type == 0x12) PreLogin();
                    else if (type == 0x10 && !Login(message)) break;
                    else if (type == 0x01) Batch(message);
                    else if (type == 0x03) Rpc(message);
                    else if (type == 0x0E) TransactionRequest(message);
                    else if (type == 0x06) Done(0xFD, DoneAttention, 0, 0);
                    Send();
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
            }
            finally
            {
                _Db?.Dispose();
                _Client.Close();
            }
        }

        #region Packets

        // Reads one message, made of packets up to the one marked end of message.
        private byte[] Read(out byte type, out byte status)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = status = 0;
            do
            {
                if (!Fill(header)) return null;
                type = header[0];
                status |= header[1];
                var body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!Fill(body)) return null;
                message.Write(body, 0, body.Length);
            } while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private bool Fill(byte[] buffer)
        {
            for (int at = 0, n; at < buffer.Length; at += n)
                if ((n = _Stream.Read(buffer, at, buffer.Length - at)) == 0) return false;
            return true;
        }

        // Sends what the tokens wrote as one tabular result, in packets of PacketSize.
        private void Send()
        {
            byte[] data = _Out.ToArray();
            _Out.SetLength(0);
            int at = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(PacketSize - 8, data.Length - at);
                bool last = at + n == data.Length;
                byte[] header = { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 };
                _Stream.Write(header, 0, 8);
                _Stream.Write(data, at, n);
                at += n;
            } while (at < data.Length);
            _Stream.Flush();
        }

        #endregion

        #region Login

        private void PreLogin()
        {
            // VERSION, ENCRYPTION (not supported, so no TLS), INSTOPT, MARS, then the terminator.
            _W.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF });
            _W.Write(new byte[] { 10, 0, 0x06, 0x40, 0, 0, 2, 0, 0 });
        }

        private bool Login(byte[] p)
        {
            string user = Field(p, 40), database = Field(p, 68);
            if (database == "") database = "master";

            // The password's bytes are scrambled: high and low nibble swapped, then XOR 0xA5.
            var password = new byte[BitConverter.ToUInt16(p, 46) * 2];
            for (int i = 0; i < password.Length; i++)
            {
                int b = p[BitConverter.ToUInt16(p, 44) + i] ^ 0xA5;
                password[i] = (byte)(b >> 4 | (b & 0x0F) << 4);
            }
            // Windows authentication sends SSPI data in place of a login and a password.
            if ((p[25] & 0x80) != 0)
            {
                user = Sspi(p);
                if (user == null)
                    return Refused(18452, 14, "Login failed. The login is from an untrusted domain and cannot be used with Windows authentication.");
            }
            else if (user != _Settings["login"] || Encoding.Unicode.GetString(password) != _Settings["password"])
                return Refused(18456, 14, "Login failed for user '" + user + "'.");
            if (!Database.Exists(_Settings["data"], database))
                return Refused(4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");

            _Db = new Database(_Settings["data"], database, _Settings["year"]);
            EnvChange(1, w => { BVarChar(w, database); BVarChar(w, "master"); });
            EnvChange(7, w => { w.Write((byte)Collation.Length); w.Write(Collation); w.Write((byte)0); });
            EnvChange(4, w => { BVarChar(w, PacketSize.ToString()); BVarChar(w, PacketSize.ToString()); });
            Token(0xAD, w =>
            {
                w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
                BVarChar(w, "Microsoft SQL Server");
                w.Write(new byte[] { 10, 0, 0x06, 0x40 });
            });
            Done(0xFD, 0, 0, 0);
            return true;
        }

        // Answers the Kerberos exchange with the keytab of KRB5_KTNAME and gives the client's
        // principal, or null when the exchange fails.
        private string Sspi(byte[] p)
        {
            byte[] blob = new byte[BitConverter.ToUInt16(p, 80)];
            Array.Copy(p, BitConverter.ToUInt16(p, 78), blob, 0, blob.Length);
            using (var auth = new NegotiateAuthentication(new NegotiateAuthenticationServerOptions()))
            {
                while (true)
                {
                    byte[] reply = auth.GetOutgoingBlob(blob, out NegotiateAuthenticationStatusCode status);
                    if (status > NegotiateAuthenticationStatusCode.ContinueNeeded) return null;
                    if (reply != null && reply.Length > 0) Token(0xED, w => w.Write(reply));
                    // The login's reply follows the last token; SqlClient's SSPI message that answers
                    // it comes later and is skipped.
                    if (status == NegotiateAuthenticationStatusCode.Completed) return auth.RemoteIdentity.Name;
                    Send();
                    if ((blob = Read(out _, out _)) == null) return null;
                }
            }
        }

        private static string Field(byte[] p, int at)
        {
            return Encoding.Unicode.GetString(p, BitConverter.ToUInt16(p, at), BitConverter.ToUInt16(p, at + 2) * 2);
        }

        private bool Refused(int number, byte level, string message)
        {
            Error(number, level, message);
            Done(0xFD, DoneError, 0, 0);
            Send();
            return false;
        }

        #endregion

        #region Requests

        private void Batch(byte[] message)
        {
            var r = Request(message);
            string sql = Encoding.Unicode.GetString(r.ReadBytes(message.Length));
            Results(() => _Db.Execute(sql, new Dictionary<string, object>()), 0xFD);
        }

        private void Rpc(byte[] message)
        {
            var r = Request(message);
            // Of the numbered system procedures only sp_executesql is known. Any other number
            // becomes "?", which then fails as an unknown procedure, whereas SQL Server also
            // serves sp_prepare, sp_execute and the like.
            int length = r.ReadUInt16();
            // 0xFFFF is followed by a procedure's number: 10 is sp_executesql.
            string name = length == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "?") : Encoding.Unicode.GetString(r.ReadBytes(length * 2));
            r.ReadUInt16();
            var values = new List<KeyValuePair<string, object>>();
            while (r.BaseStream.Position < message.Length)
            {
                string parameter = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte();
                values.Add(new KeyValuePair<string, object>(parameter, Value(r)));
            }
            if (name == "sp_executesql")
            {
                var parameters = new Dictionary<string, object>();
                // values[1], the declaration string of sp_executesql, is skipped, so the
                // parameters are neither checked nor converted against their declared types as SQL
                // Server does.
                for (int i = 2; i < values.Count; i++)
                    parameters[values[i].Key] = values[i].Value;
                Results(() => _Db.Execute((string)values[0].Value, parameters), 0xFF);
            }
            else
                Results(() => _Db.ExecuteProcedure(name, new Dictionary<string, object>(values)), 0xFF);
        }

        private void TransactionRequest(byte[] message)
        {
            var r = Request(message);
            ushort request = r.ReadUInt16();
            byte[] descriptor = BitConverter.GetBytes(_Transaction);
            // Only begin, commit and rollback are handled; any other transaction request is
            // answered with a plain DONE and changes nothing, unlike SQL Server.
            if (request == 5)
            {
                _Db.Run("BEGIN");
                descriptor = BitConverter.GetBytes(++_Transaction);
                EnvChange(8, w => { w.Write((byte)8); w.Write(descriptor); w.Write((byte)0); });
            }
            else if (request == 7 || request == 8)
            {
                if (_Db.InTransaction)
                    _Db.Run(request == 7 ? "COMMIT" : "ROLLBACK");
                EnvChange((byte)(request == 7 ? 9 : 10), w => { w.Write((byte)0); w.Write((byte)8); w.Write(descriptor); });
            }
            Done(0xFD, 0, 0, 0);
        }

        // Skips ALL_HEADERS, whose first four bytes give their length.
        private static BinaryReader Request(byte[] message)
        {
            var r = new BinaryReader(new MemoryStream(message));
            r.BaseStream.Position = r.ReadUInt32();
            return r;
        }

        // Reads one RPC parameter's TYPE_INFO and value.
        private static object Value(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x24: // INTN, BITN, FLTN, DATETIMN, GUID
                    r.ReadByte();
                    byte[] b = r.ReadBytes(r.ReadByte());
                    if (b.Length == 0) return null;
                    if (type == 0x6D) return b.Length == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                    if (type == 0x6F) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(BitConverter.ToUInt32(b, 4) * 10 / 3.0);
                    if (type == 0x24) return new Guid(b).ToString();
                    var n = new byte[8];
                    Array.Copy(b, n, b.Length);
                    return BitConverter.ToInt64(n, 0);
                case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                    r.ReadBytes(2);
                    byte scale = r.ReadByte();
                    b = r.ReadBytes(r.ReadByte());
                    if (b.Length == 0) return null;
                    var bits = new int[4];
                    Buffer.BlockCopy(b, 1, bits, 0, b.Length - 1);
                    return new decimal(bits[0], bits[1], bits[2], b[0] == 0, scale);
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: // N/VARCHAR, N/CHAR, VARBINARY, BINARY
                    int max = r.ReadUInt16();
                    if (type != 0xA5 && type != 0xAD) r.ReadBytes(5);
                    if (max == 0xFFFF)
                    {
                        // PLP: a total length, then chunks up to one of length 0.
                        if (r.ReadUInt64() == ulong.MaxValue) return null;
                        var data = new MemoryStream();
                        for (int chunk; (chunk = r.ReadInt32()) > 0;)
                            data.Write(r.ReadBytes(chunk), 0, chunk);
                        b = data.ToArray();
                    }
                    else
                    {
                        int length = r.ReadUInt16();
                        if (length == 0xFFFF) return null;
                        b = r.ReadBytes(length);
                    }
                    if (type == 0xA5 || type == 0xAD) return b;
                    return (type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.Latin1).GetString(b);
                // Any other type, such as MONEYN or DATEN, throws here, where SQL Server accepts
                // every TDS parameter type.
                default:
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
            }
        }

        #endregion

        #region Results

        // Sends each result set of a call with its DONE, then its row count, or its error.
        private void Results(Func<DbDataReader> call, byte done)
        {
            try
            {
                using (DbDataReader reader = call())
                {
                    do
                    {
                        if (reader.FieldCount > 0)
                            Done(done, DoneMore | DoneCount, CurCmdSelect, Table(reader));
                    } while (reader.NextResult());
                    if (reader.RecordsAffected >= 0)
                        Done(done, DoneMore | DoneCount, 0, reader.RecordsAffected);
                }
                // For RPC calls the return status is always 0 on success and -6 on error, whereas
                // a real procedure returns the value of its RETURN statement.
                if (done == 0xFF) ReturnStatus(0);
                Done((byte)(done == 0xFF ? 0xFE : 0xFD), 0, 0, 0);
            }
            catch (Exception e)
            {
                // Every failure is reported as error 50000 at severity 16 with the exception's
                // text, not with SQL Server's own numbers and messages.
                Error(50000, 16, e.Message);
                if (done == 0xFF) ReturnStatus(-6);
                Done((byte)(done == 0xFF ? 0xFE : 0xFD), DoneError, 0, 0);
            }
        }

        // Writes COLMETADATA and ROWs. A column is int or bigint when all its values are integers,
        // float when they are numbers, varbinary(max) for blobs, else nvarchar(max).
        private int Table(DbDataReader reader)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            var kinds = new int[reader.FieldCount];
            foreach (object[] row in rows)
                for (int i = 0; i < row.Length; i++)
                    kinds[i] = Math.Max(kinds[i], Kind(row[i]));

            _W.Write((byte)0x81);
            _W.Write((ushort)kinds.Length);
            for (int i = 0; i < kinds.Length; i++)
            {
                // Types come from the values alone, so an all-NULL column, kind 0, also goes out
                // as nvarchar(max), whereas SQL Server sends each column's declared type.
                if (kinds[i] == 0 || kinds[i] > 4) kinds[i] = 5;
                _W.Write(0);
                _W.Write((ushort)1);
                if (kinds[i] < 3) _W.Write(new byte[] { 0x26, (byte)(kinds[i] == 1 ? 4 : 8) });
                else if (kinds[i] == 3) _W.Write(new byte[] { 0x6D, 8 });
                else if (kinds[i] == 4) _W.Write(new byte[] { 0xA5, 0xFF, 0xFF });
                else { _W.Write(new byte[] { 0xE7, 0xFF, 0xFF }); _W.Write(Collation); }
                BVarChar(_W, reader.GetName(i));
            }
            foreach (object[] row in rows)
            {
                _W.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    object v = row[i];
                    bool isNull = v == null || v is DBNull;
                    if (kinds[i] == 1 || kinds[i] == 2)
                    {
                        _W.Write((byte)(isNull ? 0 : kinds[i] == 1 ? 4 : 8));
                        if (!isNull && kinds[i] == 1) _W.Write(Convert.ToInt32(v));
                        else if (!isNull) _W.Write(Convert.ToInt64(v));
                    }
                    else if (kinds[i] == 3)
                    {
                        _W.Write((byte)(isNull ? 0 : 8));
                        if (!isNull) _W.Write(Convert.ToDouble(v));
                    }
                    else if (isNull)
                        _W.Write(ulong.MaxValue);
                    else
                    {
                        byte[] data = kinds[i] == 4 ? (byte[])v : Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                        _W.Write((ulong)data.Length);
                        if (data.Length > 0) { _W.Write(data.Length); _W.Write(data); }
                        _W.Write(0);
                    }
                }
            }
            return rows.Count;
        }

        // 0 null, 1 int, 2 bigint, 3 float, 4 blob, 5 text.
        private static int Kind(object v)
        {
            if (v == null || v is DBNull) return 0;
            if (v is long || v is int || v is short || v is byte)
                return Convert.ToInt64(v) >= int.MinValue && Convert.ToInt64(v) <= int.MaxValue ? 1 : 2;
            if (v is double || v is float) return 3;
            return v is byte[] ? 4 : 5;
        }

        #endregion

        #region Tokens

        private void Token(byte type, Action<BinaryWriter> body)
        {
            var data = new MemoryStream();
            body(new BinaryWriter(data, Encoding.Unicode));
            _W.Write(type);
            _W.Write((ushort)data.Length);
            _W.Write(data.ToArray());
        }

        private void EnvChange(byte type, Action<BinaryWriter> values)
        {
            Token(0xE3, w => { w.Write(type); values(w); });
        }

        private void Error(int number, byte level, string message)
        {
            Token(0xAA, w =>
            {
                w.Write(number);
                w.Write((byte)1);
                w.Write(level);
                w.Write((ushort)message.Length);
                w.Write(Encoding.Unicode.GetBytes(message));
                BVarChar(w, "127.0.0.1");
                BVarChar(w, "");
                w.Write(1);
            });
        }

        private void ReturnStatus(int value)
        {
            _W.Write((byte)0x79);
            _W.Write(value);
        }

        private void Done(byte token, ushort status, ushort command, long count)
        {
            _W.Write(token);
            _W.Write(status);
            _W.Write(command);
            _W.Write(count);
        }

        private static void BVarChar(BinaryWriter w, string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        #endregion
    }
}
