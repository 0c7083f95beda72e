// Result sets and errors of the SQL Server stand-in (see Server.cs), with the column types that
// SQL Server gives its columns.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Only four column types are built here: nvarchar, char, intn and datetimen. SQL Server also
    /// sends many others, such as bit, decimal and uniqueidentifier.
    /// </summary>
    public class Column
    {
        private const byte NVarChar = 0xE7, Char = 0xAF, IntN = 0x26, DateTimeN = 0x6F;

        private readonly byte _type;
        private readonly int _size;

        private Column(string name, byte type, int size)
        {
            Name = name;
            _type = type;
            _size = size;
        }

        public string Name { get; }

        public static Column NVarCharOf(string name, int length) => new Column(name, NVarChar, length * 2);
        public static Column CharOf(string name, int length) => new Column(name, Char, length);
        public static Column IntegerOf(string name, int bytes) => new Column(name, IntN, bytes);
        public static Column DateTimeOf(string name) => new Column(name, DateTimeN, 8);

        /// <summary>
        /// A value as a backup file holds it in text; empty is NULL.
        /// </summary>
        public object Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            if (_type == IntN)
                return long.Parse(text, CultureInfo.InvariantCulture);
            if (_type == DateTimeN)
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            return text;
        }

        internal void WriteType(BinaryWriter w)
        {
            w.Write(_type);
            if (_type == NVarChar || _type == Char)
            {
                w.Write((ushort)_size);
                w.Write(TdsSession.Collation);
            }
            else
            {
                w.Write((byte)_size);
            }
        }

        internal void WriteValue(BinaryWriter w, object value)
        {
            if (_type == NVarChar || _type == Char)
            {
                if (value == null)
                {
                    w.Write((ushort)0xFFFF);
                    return;
                }
                byte[] bytes = _type == NVarChar ? Encoding.Unicode.GetBytes((string)value) : Encoding.ASCII.GetBytes(((string)value).PadRight(_size));
                w.Write((ushort)bytes.Length);
                w.Write(bytes);
            }
            else if (value == null)
            {
                w.Write((byte)0);
            }
            else if (_type == IntN)
            {
                w.Write((byte)_size);
                w.Write(BitConverter.GetBytes(Convert.ToInt64(value)), 0, _size);
            }
            else
            {
                // Days since 1900-01-01, then the time of day in 1/300 seconds.
                var time = (DateTime)value;
                w.Write((byte)8);
                w.Write((int)(time.Date - new DateTime(1900, 1, 1)).TotalDays);
                w.Write((uint)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3));
            }
        }
    }

    public class ResultSet
    {
        public ResultSet(params Column[] columns)
        {
            Columns = columns;
        }

        public Column[] Columns { get; }
        public List<object[]> Rows { get; } = new List<object[]>();
    }

    /// <summary>
    /// One or more errors as SQL Server numbers and words them, sent in place of any result.
    /// </summary>
    public class ServerError : Exception
    {
        public struct Entry
        {
            public int Number;
            public byte State;
            public byte Class;
            public string Message;
        }

        public ServerError(int number, byte state, byte severity, string message) : base(message)
        {
            Add(number, state, severity, message);
        }

        public List<Entry> Errors { get; } = new List<Entry>();

        public ServerError Add(int number, byte state, byte severity, string message)
        {
            Errors.Add(new Entry { Number = number, State = state, Class = severity, Message = message });
            return this;
        }
    }
}
