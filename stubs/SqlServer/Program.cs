// Stand-in for SQL Server, which can't be had here: a small server that speaks the part of SQL
// Server's wire protocol (TDS) that the banking workflow's System.Data.SqlClient calls use
// (pre-login without encryption, login, remote procedure calls with input and output
// parameters, errors, and the transaction requests of local and System.Transactions
// transactions) and hands each procedure call to the PostgreSQL function of that name through
// Npgsql. It listens on 127.0.0.1 on the port of its setting "Port"; its setting "PostgreSQL"
// is the connection string of the database (001_BankingFlow/Banking.sql).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Npgsql;

namespace SqlServer
{
    class Program
    {
        static void Main(string[] args)
        {
            int port = int.Parse(ConfigurationManager.AppSettings["Port"]);
            string postgreSql = ConfigurationManager.AppSettings["PostgreSQL"];
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}", port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, postgreSql).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>One client connection, with its own PostgreSQL connection.</summary>
    class Session
    {
        // Packet types.
        const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
        // Tokens.
        const byte ReturnStatus = 0x79, ReturnValue = 0xAC, Error = 0xAA, LoginAck = 0xAD, EnvChange = 0xE3, Done = 0xFD, DoneProc = 0xFE;
        // Data types.
        const byte IntN = 0x26, MoneyN = 0x6E;
        const int PacketSize = 4096;

        readonly TcpClient _client;
        readonly NetworkStream _stream;
        readonly string _postgreSql;
        NpgsqlConnection _database;
        NpgsqlTransaction _transaction;
        long _transactionId;
        uint _tdsVersion;

        public Session(TcpClient client, string postgreSql)
        {
            _client = client;
            _stream = client.GetStream();
            _postgreSql = postgreSql;
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    switch (type)
                    {
                        case PreLogin: AnswerPreLogin(); break;
                        case Login7: AnswerLogin(message); break;
                        case Rpc: AnswerRpc(message); break;
                        case TransactionManager: AnswerTransaction(message); break;
                        case SqlBatch: AnswerBatch(); break;
                        default: throw new InvalidDataException("Unsupported TDS message type " + type);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Session ended: " + e.Message);
            }
            finally
            {
                if (_database != null)
                    _database.Dispose();
                _client.Close();
            }
        }

        /// <summary>Reads the packets of one message; null at the end of the stream.</summary>
        byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            type = 0;
            byte[] header = new byte[8];
            do
            {
                if (!ReadExactly(header, 8))
                    return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadExactly(body, body.Length))
                    return null;
                message.Write(body, 0, body.Length);
            } while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        bool ReadExactly(byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
                if ((n = _stream.Read(buffer, read, count - read)) == 0)
                    return false;
            return true;
        }

        void Send(byte type, byte[] message)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int chunk = Math.Min(PacketSize - 8, message.Length - offset);
                bool last = offset + chunk == message.Length;
                int length = chunk + 8;
                byte[] packet = new byte[length];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(length >> 8);
                packet[3] = (byte)length;
                packet[6] = packetId++;
                Buffer.BlockCopy(message, offset, packet, 8, chunk);
                _stream.Write(packet, 0, length);
                offset += chunk;
            } while (offset < message.Length);
        }

        void AnswerPreLogin()
        {
            // Options: VERSION (6 bytes) and ENCRYPTION (1 byte: not supported), then the terminator.
            byte[] answer = { 0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF, 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00, 0x02 };
            Send(Reply, answer);
        }

        /// <summary>
        /// Any login is accepted here: no user name or password is read or checked. SQL Server, by
        /// contrast, authenticates the login and can refuse it.
        /// </summary>
        void AnswerLogin(byte[] login)
        {
            _tdsVersion = BitConverter.ToUInt32(login, 4);
            _database = new NpgsqlConnection(_postgreSql);
            _database.Open();

            TokenWriter reply = new TokenWriter();
            // A fixed database name is reported whatever the login asked for, whereas SQL Server
            // switches to the database the login requests.
            reply.EnvironmentChange(1, UnicodeBVarChar("banking"), UnicodeBVarChar("master"));
            reply.EnvironmentChange(4, UnicodeBVarChar(PacketSize.ToString()), UnicodeBVarChar(PacketSize.ToString()));
            reply.Token(LoginAck, w =>
            {
                w.Write((byte)1);
                w.Write((byte)(_tdsVersion >> 24));
                w.Write((byte)(_tdsVersion >> 16));
                w.Write((byte)(_tdsVersion >> 8));
                w.Write((byte)_tdsVersion);
                w.Write(UnicodeBVarChar("SqlServer stand-in"));
                w.Write(new byte[] { 11, 0, 0, 0 });
            });
            reply.Done(Done, 0);
            Send(Reply, reply.ToArray());
        }

        /// <summary>SqlClient's batches here only reset session state: answered as done.</summary>
        void AnswerBatch()
        {
            // The batch text is not read or run, unlike SQL Server, which executes it and returns
            // its results and errors.
            TokenWriter reply = new TokenWriter();
            reply.Done(Done, 0);
            Send(Reply, reply.ToArray());
        }

        void AnswerTransaction(byte[] request)
        {
            BinaryReader r = Reader(request);
            SkipAllHeaders(r);
            ushort requestType = r.ReadUInt16();
            TokenWriter reply = new TokenWriter();
            byte[] descriptor = BitConverter.GetBytes(_transactionId);
            switch (requestType)
            {
                case 5: // begin
                    byte isolation = r.ReadByte();
                    string[] levels = { null, "READ UNCOMMITTED", "READ COMMITTED", "REPEATABLE READ", "SERIALIZABLE", "REPEATABLE READ" };
                    _transaction = levels[isolation] == null ? _database.BeginTransaction()
                        : _database.BeginTransaction((System.Data.IsolationLevel)Enum.Parse(typeof(System.Data.IsolationLevel), levels[isolation].Replace(" ", ""), true));
                    descriptor = BitConverter.GetBytes(++_transactionId);
                    reply.EnvironmentChange(8, BVarByte(descriptor), new byte[] { 0 });
                    break;
                case 7: // commit
                    End(true);
                    reply.EnvironmentChange(9, new byte[] { 0 }, BVarByte(descriptor));
                    break;
                case 8: // rollback
                    End(false);
                    reply.EnvironmentChange(10, new byte[] { 0 }, BVarByte(descriptor));
                    break;
                // Only begin, commit and rollback are handled. Other transaction manager requests,
                // which SQL Server answers (such as propagating a distributed transaction or
                // saving a savepoint), end the session here.
                default:
                    throw new InvalidDataException("Unsupported transaction request " + requestType);
            }
            reply.Done(Done, 0);
            Send(Reply, reply.ToArray());
        }

        void End(bool commit)
        {
            if (_transaction == null)
                return;
            if (commit)
                _transaction.Commit();
            else
                _transaction.Rollback();
            _transaction = null;
        }

        class Parameter
        {
            public string Name;
            public bool Output;
            public byte Type;
            public byte Length;
            public object Value;
        }

        /// <summary>Calls the PostgreSQL function of the procedure's name with the input values, by name.</summary>
        void AnswerRpc(byte[] request)
        {
            BinaryReader r = Reader(request);
            SkipAllHeaders(r);
            string procedure = Encoding.Unicode.GetString(r.ReadBytes(r.ReadUInt16() * 2));
            r.ReadUInt16();
            List<Parameter> parameters = new List<Parameter>();
            while (r.BaseStream.Position < r.BaseStream.Length)
                parameters.Add(ReadParameter(r));

            TokenWriter reply = new TokenWriter();
            try
            {
                Dictionary<string, object> outputs = Call(procedure, parameters);
                // The return status is always 0, whereas SQL Server returns the value of the
                // procedure's RETURN statement.
                reply.Token(ReturnStatus, w => w.Write(0), lengthPrefixed: false);
                for (int i = 0; i < parameters.Count; i++)
                {
                    Parameter p = parameters[i];
                    if (!p.Output)
                        continue;
                    object value;
                    outputs.TryGetValue(p.Name.TrimStart('@'), out value);
                    reply.Token(ReturnValue, w =>
                    {
                        w.Write((ushort)i);
                        w.Write(UnicodeBVarChar(p.Name));
                        w.Write((byte)0x01);
                        w.Write(0);
                        w.Write((ushort)0x0001);
                        w.Write(p.Type);
                        w.Write(p.Length);
                        WriteValue(w, p, value);
                    }, lengthPrefixed: false);
                }
                reply.Done(DoneProc, 0);
            }
            catch (PostgresException e)
            {
                reply.Token(Error, w =>
                {
                    // Every PostgreSQL error is reported with the same error number, state, class
                    // and line, carrying only PostgreSQL's message text. SQL Server sends each
                    // error's own number, state, severity and line.
                    w.Write(50000);
                    w.Write((byte)1);
                    w.Write((byte)16);
                    byte[] text = Encoding.Unicode.GetBytes(e.MessageText);
                    w.Write((ushort)(text.Length / 2));
                    w.Write(text);
                    w.Write(UnicodeBVarChar("SqlServer stand-in"));
                    w.Write(UnicodeBVarChar(procedure));
                    w.Write(1);
                });
                reply.Done(DoneProc, 0x0002);
            }
            Send(Reply, reply.ToArray());
        }

        Dictionary<string, object> Call(string procedure, List<Parameter> parameters)
        {
            string[] name = procedure.Split('.');
            string function = string.Join(".", name.Select(n => "\"" + n.Trim('[', ']').Replace("\"", "\"\"") + "\""));
            List<Parameter> inputs = parameters.Where(p => !p.Output).ToList();
            string call = string.Format("SELECT * FROM {0}({1})", function,
                string.Join(", ", inputs.Select((p, i) => string.Format("\"{0}\" => @p{1}", p.Name.TrimStart('@'), i))));
            using (NpgsqlCommand command = new NpgsqlCommand(call, _database, _transaction))
            {
                for (int i = 0; i < inputs.Count; i++)
                    command.Parameters.AddWithValue("p" + i, inputs[i].Value ?? DBNull.Value);
                Dictionary<string, object> outputs = new Dictionary<string, object>();
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    // Rows are never sent to the client as a result set, unlike SQL Server, which
                    // streams a procedure's query results. Only the first row's columns fill
                    // output parameters, and a result with no rows leaves them null.
                    if (reader.Read())
                        for (int i = 0; i < reader.FieldCount; i++)
                            outputs[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                }
                return outputs;
            }
        }

        static Parameter ReadParameter(BinaryReader r)
        {
            Parameter p = new Parameter();
            p.Name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            p.Output = (r.ReadByte() & 0x01) != 0;
            p.Type = r.ReadByte();
            // Only the nullable int and money types are accepted. Any other parameter type, which
            // SQL Server would take, ends the session.
            if (p.Type != IntN && p.Type != MoneyN)
                throw new InvalidDataException(string.Format("Unsupported parameter type 0x{0:X2} of {1}", p.Type, p.Name));
            p.Length = r.ReadByte();
            byte length = r.ReadByte();
            if (length == 0)
                return p;
            byte[] data = r.ReadBytes(length);
            if (p.Type == MoneyN)
                p.Value = (decimal)(((long)BitConverter.ToInt32(data, 0) << 32) | BitConverter.ToUInt32(data, 4)) / 10000m;
            else if (length == 1)
                p.Value = data[0];
            else if (length == 2)
                p.Value = BitConverter.ToInt16(data, 0);
            else if (length == 4)
                p.Value = BitConverter.ToInt32(data, 0);
            else
                p.Value = BitConverter.ToInt64(data, 0);
            return p;
        }

        static void WriteValue(BinaryWriter w, Parameter p, object value)
        {
            if (value == null)
            {
                w.Write((byte)0);
                return;
            }
            w.Write(p.Length);
            if (p.Type == MoneyN)
            {
                long money = (long)decimal.Round(Convert.ToDecimal(value) * 10000m);
                w.Write((int)(money >> 32));
                w.Write((uint)money);
            }
            else if (p.Length == 1)
                w.Write(Convert.ToByte(value));
            else if (p.Length == 2)
                w.Write(Convert.ToInt16(value));
            else if (p.Length == 4)
                w.Write(Convert.ToInt32(value));
            else
                w.Write(Convert.ToInt64(value));
        }

        static BinaryReader Reader(byte[] message)
        {
            return new BinaryReader(new MemoryStream(message), Encoding.Unicode);
        }

        static void SkipAllHeaders(BinaryReader r)
        {
            uint total = r.ReadUInt32();
            r.BaseStream.Position += total - 4;
        }

        static byte[] UnicodeBVarChar(string text)
        {
            return new[] { (byte)text.Length }.Concat(Encoding.Unicode.GetBytes(text)).ToArray();
        }

        static byte[] BVarByte(byte[] data)
        {
            return new[] { (byte)data.Length }.Concat(data).ToArray();
        }

        /// <summary>Builds the token stream of a reply.</summary>
        class TokenWriter
        {
            readonly MemoryStream _buffer = new MemoryStream();

            public void Token(byte token, Action<BinaryWriter> body, bool lengthPrefixed = true)
            {
                MemoryStream content = new MemoryStream();
                body(new BinaryWriter(content));
                _buffer.WriteByte(token);
                if (lengthPrefixed)
                    new BinaryWriter(_buffer).Write((ushort)content.Length);
                content.WriteTo(_buffer);
            }

            public void EnvironmentChange(byte type, byte[] newValue, byte[] oldValue)
            {
                Token(EnvChange, w =>
                {
                    w.Write(type);
                    w.Write(newValue);
                    w.Write(oldValue);
                });
            }

            public void Done(byte token, ushort status)
            {
                Token(token, w =>
                {
                    w.Write(status);
                    w.Write((ushort)0);
                    w.Write(0L);
                }, lengthPrefixed: false);
            }

            public byte[] ToArray()
            {
                return _buffer.ToArray();
            }
        }
    }
}
