// One client connection to the SQL Server stand-in (see Server.cs), in TDS 7.2 or 7.3 as its
// instance's version gives: PRELOGIN without encryption, LOGIN7 with a SQL login, SQL batches and
// RPC calls of sp_executesql.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    internal class TdsSession
    {
        private const byte SqlBatch = 0x01, Rpc = 0x03, TabularResult = 0x04, Login7 = 0x10, PreLogin = 0x12;
        private const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10;
        private const int PacketSize = 4096;

        internal static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly Instance _instance;
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private byte _packetId;

        public TdsSession(Instance instance, TcpClient client)
        {
            _instance = instance;
            _client = client;
            _stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                byte[] message;
                while ((message = Receive(out byte type)) != null)
                {
                    // Other packet types, such as an attention, get no reply here, while SQL
                    // Server answers an attention with a DONE. Batches and RPCs also run before
                    // any login has succeeded, which SQL Server refuses.
                    if (type == PreLogin)
                        Send(PreLoginAnswer());
                    else if (type == Login7 && !Login(message))
                        break;
                    else if (type == SqlBatch)
                        Respond(() => _instance.Execute(Encoding.Unicode.GetString(message, Headers(message), message.Length - Headers(message)), null), false);
                    else if (type == Rpc)
                        Call(message);
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                _client.Close();
            }
        }

        private byte[] Receive(out byte type)
        {
            var message = new MemoryStream();
            type = 0;
            while (true)
            {
                byte[] header = ReadExact(8);
                if (header == null)
                    return null;
                type = header[0];
                byte[] body = ReadExact((header[2] << 8 | header[3]) - 8);
                if (body == null)
                    return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        private byte[] ReadExact(int count)
        {
            var buffer = new byte[count];
            for (int at = 0, n; at < count; at += n)
            {
                if ((n = _stream.Read(buffer, at, count - at)) == 0)
                    return null;
            }
            return buffer;
        }

        private void Send(byte[] data)
        {
            int at = 0;
            do
            {
                int n = Math.Min(PacketSize - 8, data.Length - at);
                bool last = at + n == data.Length;
                byte[] header = { TabularResult, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, ++_packetId, 0 };
                _stream.Write(header, 0, header.Length);
                _stream.Write(data, at, n);
                at += n;
            } while (at < data.Length);
        }

        private byte[] PreLoginAnswer()
        {
            // Offering no encryption keeps the login in plain bytes, while SQL Server supports
            // encryption and encrypts at least LOGIN7 whenever the client supports it too.
            var w = new BinaryWriter(new MemoryStream());
            // VERSION, ENCRYPTION (2: not supported), INSTOPT (0: the instance asked for), MARS (0: off)
            byte[][] options = { VersionBytes(true), new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Write(tokens[i]);
                w.Write(BigEndian((ushort)offset));
                w.Write(BigEndian((ushort)options[i].Length));
                offset += options[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] option in options)
                w.Write(option);
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        private byte[] VersionBytes(bool preLogin)
        {
            string[] parts = _instance.Version.Split('.');
            int build = int.Parse(parts[2]);
            return preLogin
                ? new[] { byte.Parse(parts[0]), byte.Parse(parts[1]), (byte)(build >> 8), (byte)build, (byte)0, (byte)0 }
                : new[] { byte.Parse(parts[0]), byte.Parse(parts[1]), (byte)(build >> 8), (byte)build };
        }

        private static byte[] BigEndian(ushort value)
        {
            return new[] { (byte)(value >> 8), (byte)value };
        }

        /// <summary>
        /// Checks the SQL login; a wrong one is refused and the connection closed.
        /// </summary>
        private bool Login(byte[] m)
        {
            string user = Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, 40), BitConverter.ToUInt16(m, 42) * 2);
            byte[] password = new byte[BitConverter.ToUInt16(m, 46) * 2];
            Array.Copy(m, BitConverter.ToUInt16(m, 44), password, 0, password.Length);
            for (int i = 0; i < password.Length; i++)
            {
                int b = password[i] ^ 0xA5;
                password[i] = (byte)((b << 4 | b >> 4) & 0xFF);
            }

            var w = new BinaryWriter(new MemoryStream());
            if (!_instance.CheckLogin(user, Encoding.Unicode.GetString(password)))
            {
                WriteError(w, 18456, 1, 14, "Login failed for user '" + user + "'.");
                WriteDone(w, Done, DoneError, 0, 0);
                Send(((MemoryStream)w.BaseStream).ToArray());
                return false;
            }

            // Only two environment changes and LOGINACK are sent, and the packet size asked for in
            // LOGIN7 is never read, so replies stay cut at 4096 bytes. SQL Server agrees a size at
            // login and reports it.
            WriteToken(w, 0xE3, b => { b.Write((byte)1); WriteBVarChar(b, "master"); WriteBVarChar(b, "master"); });
            WriteToken(w, 0xE3, b => { b.Write((byte)7); b.Write((byte)Collation.Length); b.Write(Collation); b.Write((byte)0); });
            WriteToken(w, 0xAD, b =>
            {
                b.Write((byte)1);
                b.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)_instance.TdsVersion)));
                WriteBVarChar(b, "Microsoft SQL Server");
                b.Write(VersionBytes(false));
            });
            WriteDone(w, Done, 0, 0, 0);
            Send(((MemoryStream)w.BaseStream).ToArray());
            return true;
        }

        /// <summary>
        /// The length of ALL_HEADERS, which starts every batch and RPC request.
        /// </summary>
        private static int Headers(byte[] m)
        {
            return BitConverter.ToInt32(m, 0);
        }

        private void Call(byte[] m)
        {
            var r = new BinaryReader(new MemoryStream(m, Headers(m), m.Length - Headers(m)));
            ushort nameLength = r.ReadUInt16();
            string procedure = nameLength == 0xFFFF
                ? (r.ReadUInt16() == 10 ? "sp_executesql" : "")
                : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16();

            var values = new List<object>();
            var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte();
                object value = ReadValue(r);
                values.Add(value);
                if (name.Length > 0)
                    parameters[name] = value;
            }

            Respond(() =>
            {
                // Only sp_executesql runs here, and every other procedure fails with 2812, while
                // SQL Server runs any stored procedure.
                if (!string.Equals(procedure, "sp_executesql", StringComparison.OrdinalIgnoreCase))
                    throw new ServerError(2812, 62, 16, "Could not find stored procedure '" + procedure + "'.");
                return _instance.Execute((string)values[0], parameters);
            }, true);
        }

        /// <summary>
        /// A parameter value of the types SqlClient sends: integers, bits, and (n)(var)char.
        /// </summary>
        private static object ReadValue(BinaryReader r)
        {
            // Parameters of other types, such as datetime or decimal, which SqlClient can send and
            // SQL Server accepts, fail here with 8009.
            byte type = r.ReadByte();
            if (type == 0x26 || type == 0x68)
            {
                r.ReadByte();
                byte[] bytes = r.ReadBytes(r.ReadByte());
                if (bytes.Length == 0)
                    return null;
                long value = 0;
                for (int i = bytes.Length - 1; i >= 0; i--)
                    value = value << 8 | bytes[i];
                return value;
            }
            if (type != 0xE7 && type != 0xEF && type != 0xA7 && type != 0xAF)
                throw new ServerError(8009, 1, 16, "The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Parameter has an unknown type 0x" + type.ToString("X2") + ".");

            ushort maxLength = r.ReadUInt16();
            r.ReadBytes(Collation.Length);
            var data = new MemoryStream();
            if (maxLength == 0xFFFF)
            {
                if (r.ReadUInt64() == ulong.MaxValue)
                    return null;
                for (uint chunk; (chunk = r.ReadUInt32()) != 0;)
                    data.Write(r.ReadBytes((int)chunk), 0, (int)chunk);
            }
            else
            {
                ushort length = r.ReadUInt16();
                if (length == 0xFFFF)
                    return null;
                data.Write(r.ReadBytes(length), 0, length);
            }
            return (type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.ASCII).GetString(data.ToArray());
        }

        private void Respond(Func<List<ResultSet>> run, bool rpc)
        {
            var w = new BinaryWriter(new MemoryStream());
            try
            {
                foreach (ResultSet set in run())
                {
                    w.Write((byte)0x81);
                    w.Write((ushort)set.Columns.Length);
                    foreach (Column column in set.Columns)
                    {
                        w.Write(0u);
                        w.Write((ushort)0x0001);
                        column.WriteType(w);
                        WriteBVarChar(w, column.Name);
                    }
                    foreach (object[] row in set.Rows)
                    {
                        w.Write((byte)0xD1);
                        for (int i = 0; i < row.Length; i++)
                            set.Columns[i].WriteValue(w, row[i]);
                    }
                    WriteDone(w, rpc ? DoneInProc : Done, (ushort)(DoneCount | DoneMore), 0xC1, set.Rows.Count);
                }
                if (rpc)
                {
                    w.Write((byte)0x79);
                    w.Write(0);
                }
                WriteDone(w, rpc ? DoneProc : Done, 0, 0, 0);
            }
            catch (ServerError e)
            {
                w = new BinaryWriter(new MemoryStream());
                foreach (ServerError.Entry error in e.Errors)
                    WriteError(w, error.Number, error.State, error.Class, error.Message);
                WriteDone(w, rpc ? DoneProc : Done, DoneError, 0, 0);
            }
            Send(((MemoryStream)w.BaseStream).ToArray());
        }

        private void WriteError(BinaryWriter w, int number, byte state, byte severity, string message)
        {
            WriteToken(w, 0xAA, b =>
            {
                b.Write(number);
                b.Write(state);
                b.Write(severity);
                b.Write((ushort)message.Length);
                b.Write(Encoding.Unicode.GetBytes(message));
                WriteBVarChar(b, _instance.ServerName);
                WriteBVarChar(b, "");
                b.Write(1);
            });
        }

        private static void WriteDone(BinaryWriter w, byte token, ushort status, ushort command, long rows)
        {
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(rows);
        }

        private static void WriteToken(BinaryWriter w, byte token, Action<BinaryWriter> body)
        {
            var b = new BinaryWriter(new MemoryStream());
            body(b);
            w.Write(token);
            w.Write((ushort)b.BaseStream.Length);
            w.Write(((MemoryStream)b.BaseStream).ToArray());
        }

        internal static void WriteBVarChar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }
    }
}
