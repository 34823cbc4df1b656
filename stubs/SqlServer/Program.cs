// Stand-in for SQL Server, which can't be had here. It answers the part of the TDS protocol that
// this program's SqlClient calls use (prelogin, login, "create procedure" batches, stored procedure
// calls) on 127.0.0.1, and keeps its tables and procedures in a SQLite file.
// Usage: mono SqlServer.exe PORT DATAFILE
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>
    /// Differs from SQL Server in what it runs. Every request is served one at a time under a lock
    /// on the single SQLite connection. A batch may only create a procedure: its parameter list is
    /// dropped and its body is stored as text. A procedure call runs that text as SQLite, with the
    /// call's parameters bound by name, and answers with a return status of zero and the count of
    /// affected rows.
    /// </summary>
    public static class Program
    {
        const string ServerName = "SqlServerStandIn";
        static SqliteConnection db;

        class SqlError : Exception
        {
            public readonly int Number;
            public SqlError(int number, string message) : base(message) { Number = number; }
        }

        public static void Main(string[] args)
        {
            bool nuevo = !File.Exists(args[1]);
            db = new SqliteConnection("Data Source=" + args[1]);
            db.Open();
            if (nuevo)
            {
                new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")), db).ExecuteNonQuery();
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                byte type;
                byte[] message;
                try
                {
                    while ((message = Read(stream, out type)) != null)
                    {
                        Write(stream, Answer(type, message));
                    }
                }
                catch (IOException)
                {
                    // The client has gone.
                }
            }
        }

        static byte[] Answer(byte type, byte[] message)
        {
            MemoryStream reply = new MemoryStream();
            BinaryWriter w = new BinaryWriter(reply);
            try
            {
                lock (db)
                {
                    switch (type)
                    {
                        case 0x12: PreLogin(w); break;
                        case 0x10: Login(message, w); break;
                        case 0x01: Batch(message, w); break;
                        case 0x03: Rpc(message, w); break;
                        default: throw new SqlError(50000, "The SQL Server stand-in does not take messages of type 0x" + type.ToString("X2") + ".");
                    }
                }
            }
            catch (Exception ex)
            {
                reply.SetLength(0);
                Error(w, type == 0x03 ? (byte)0xFE : (byte)0xFD, ex is SqlError ? ((SqlError)ex).Number : 50000, ex.Message);
            }
            return reply.ToArray();
        }

        /// <summary>Reads the packets of one message, up to the one whose status has bit 0x01; null when the client has gone.</summary>
        static byte[] Read(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFully(stream, header, 8)) return null;
                type = header[0];
                byte[] data = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(stream, data, data.Length)) return null;
                message.Write(data, 0, data.Length);
            } while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
            {
                n = stream.Read(buffer, read, count - read);
                if (n == 0) return false;
            }
            return true;
        }

        static void Write(Stream stream, byte[] data)
        {
            const int size = 4096 - 8;
            byte packet = 1;
            for (int offset = 0; offset < data.Length; offset += size, packet++)
            {
                int length = Math.Min(size, data.Length - offset);
                bool last = offset + length == data.Length;
                stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet, 0 }, 0, 8);
                stream.Write(data, offset, length);
            }
        }

        static void PreLogin(BinaryWriter w)
        {
            // VERSION at offset 11 (6 bytes), ENCRYPTION at 17 (1 byte): 11.0.0.0, not supported.
            w.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 0x02 });
        }

        /// <summary>
        /// Unlike SQL Server, no user name or password is checked, and the requested database is
        /// reported as switched to without any check that it exists.
        /// </summary>
        static void Login(byte[] login, BinaryWriter w)
        {
            string database = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), BitConverter.ToUInt16(login, 70) * 2);
            EnvChange(w, 1, database, "master");
            w.Write(new byte[] { 0xE3, 8, 0, 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 });
            EnvChange(w, 4, "4096", "4096");
            w.Write((byte)0xAD);
            w.Write((ushort)(10 + ServerName.Length * 2));
            w.Write(new byte[] { 1, 0x74, 0x00, 0x00, 0x04 });
            VarChar(w, ServerName);
            w.Write(new byte[] { 11, 0, 0, 0 });
            Done(w, 0xFD, 0, 0);
        }

        static void Batch(byte[] message, BinaryWriter w)
        {
            int start = BitConverter.ToInt32(message, 0);
            string sql = Encoding.Unicode.GetString(message, start, message.Length - start);
            Match create = Regex.Match(sql, @"^\s*create\s+procedure\s+(\w+)\s*\(.*?\)\s*as\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!create.Success)
            {
                throw new SqlError(50000, "The SQL Server stand-in only runs \"create procedure\" batches.");
            }
            string name = create.Groups[1].Value;
            if (Body(name) != null)
            {
                throw new SqlError(2714, "There is already an object named '" + name + "' in the database.");
            }
            SqliteCommand insert = new SqliteCommand("insert into procedures (name, body) values (@name, @body)", db);
            insert.Parameters.AddWithValue("@name", name);
            insert.Parameters.AddWithValue("@body", create.Groups[2].Value);
            insert.ExecuteNonQuery();
            Done(w, 0xFD, 0, 0);
        }

        static void Rpc(byte[] message, BinaryWriter w)
        {
            int p = BitConverter.ToInt32(message, 0);
            int length = BitConverter.ToUInt16(message, p);
            string name = Encoding.Unicode.GetString(message, p + 2, length * 2);
            p += 2 + length * 2 + 2;
            string body = Body(name);
            if (body == null)
            {
                throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
            }
            // Only NVARCHAR (0xE7) and FLTN (0x6D) parameters are taken, where SQL Server accepts
            // every TDS type, and output parameters are never sent back.
            SqliteCommand command = new SqliteCommand(body, db);
            while (p < message.Length)
            {
                string parameter = Encoding.Unicode.GetString(message, p + 1, message[p] * 2);
                p += 1 + message[p] * 2 + 1;
                byte type = message[p++];
                object value = DBNull.Value;
                if (type == 0xE7)
                {
                    length = BitConverter.ToUInt16(message, p + 7);
                    p += 9;
                    if (length != 0xFFFF)
                    {
                        value = Encoding.Unicode.GetString(message, p, length);
                        p += length;
                    }
                }
                else if (type == 0x6D)
                {
                    length = message[p + 1];
                    p += 2;
                    if (length == 8) value = BitConverter.ToDouble(message, p);
                    if (length == 4) value = BitConverter.ToSingle(message, p);
                    p += length;
                }
                else
                {
                    throw new SqlError(50000, "The SQL Server stand-in does not take parameters of type 0x" + type.ToString("X2") + " (" + parameter + ").");
                }
                command.Parameters.AddWithValue(parameter, value);
            }
            int rows = command.ExecuteNonQuery();
            w.Write((byte)0x79);
            w.Write(0);
            Done(w, 0xFE, 0x10, rows);
        }

        static string Body(string procedure)
        {
            SqliteCommand select = new SqliteCommand("select body from procedures where name = @name", db);
            select.Parameters.AddWithValue("@name", procedure);
            return select.ExecuteScalar() as string;
        }

        static void EnvChange(BinaryWriter w, byte type, string newValue, string oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(3 + (newValue.Length + oldValue.Length) * 2));
            w.Write(type);
            VarChar(w, newValue);
            VarChar(w, oldValue);
        }

        static void Error(BinaryWriter w, byte done, int number, string message)
        {
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + ServerName.Length * 2 + 1 + 4));
            w.Write(number);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)message.Length);
            w.Write(Encoding.Unicode.GetBytes(message));
            VarChar(w, ServerName);
            VarChar(w, "");
            w.Write(1);
            Done(w, done, 0x02, 0);
        }

        static void Done(BinaryWriter w, byte token, ushort status, long rows)
        {
            w.Write(token);
            w.Write(status);
            w.Write((ushort)0);
            w.Write(rows);
        }

        /// <summary>B_VARCHAR: a 1-byte length in characters, then the text in UTF-16LE.</summary>
        static void VarChar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }
    }
}
