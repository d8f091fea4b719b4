/*
 * Holds a message type byte and a MemoryStream body that one writer and one reader share, so
 * writes and reads move the same position. Outgoing commands are written field by field and
 * GetBody returns every byte written. Incoming ones are built from a body with the position reset
 * to 0 and must be read in the order the fields were written. WriteValue and ReadValue recurse
 * over a type for enums, lists, arrays and Serializable objects; SerializationInfo carries the
 * command and a read flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Gt2.Serialization;

namespace Gt2.Common
{
    /// <summary>
    /// One message between the game and its server: a type byte, then the values written in order,
    /// read back in the same order. Little-endian; a string is its UTF-8 length (int32) and bytes; a
    /// vector is its count (int32) and elements; an object is its fields as its GetObjectData lists them.
    /// </summary>
    public class Command
    {
        public byte type;
        /// <summary>
        /// The writer and the reader share this stream's single Position, so reading after writing
        /// on the same command starts where the last write stopped.
        /// </summary>
        private readonly MemoryStream m_stream;
        private readonly BinaryWriter m_writer;
        private readonly BinaryReader m_reader;

        public Command(byte type)
        {
            this.type = type;
            m_stream = new MemoryStream();
            m_writer = new BinaryWriter(m_stream);
            m_reader = new BinaryReader(m_stream);
        }

        /// <summary>A received command: the body is read from the start.</summary>
        public Command(byte type, byte[] body) : this(type)
        {
            // The body is copied in, then the position is reset to 0 so the first read starts at
            // byte 0; without the reset the first read would start at the end and throw
            // EndOfStreamException.
            m_stream.Write(body, 0, body.Length);
            m_stream.Position = 0;
        }

        /// <summary>The body written so far.</summary>
        public byte[] GetBody() { return m_stream.ToArray(); }

        public void WriteInt8(sbyte v) { m_writer.Write(v); }
        public void WriteUint8(byte v) { m_writer.Write(v); }
        public void WriteBool(bool v) { m_writer.Write(v); }
        public void WriteInt16(short v) { m_writer.Write(v); }
        public void WriteUint16(ushort v) { m_writer.Write(v); }
        /// <summary>
        /// BinaryWriter writes little-endian, so 5 becomes the bytes 05 00 00 00.
        /// </summary>
        public void WriteInt32(int v) { m_writer.Write(v); }
        public void WriteUint32(uint v) { m_writer.Write(v); }
        public void WriteInt64(long v) { m_writer.Write(v); }
        public void WriteUint64(ulong v) { m_writer.Write(v); }
        public void WriteFloat(float v) { m_writer.Write(v); }
        public void WriteDouble(double v) { m_writer.Write(v); }
        public void WriteString(string v)
        {
            // A null string is written as an empty one and reads back as "", not null. The length
            // prefix counts UTF-8 bytes, not characters, so "é" is written with length 2.
            byte[] bytes = Encoding.UTF8.GetBytes(v ?? "");
            m_writer.Write(bytes.Length);
            m_writer.Write(bytes);
        }
        /// <summary>
        /// The object lists its own fields through GetObjectData with the flag false. ReadValue
        /// calls the same method with true, so one method defines both directions and both must
        /// keep the same field order.
        /// </summary>
        public void WriteObject(Serializable obj) { obj.GetObjectData(new SerializationInfo(this, false)); }
        public void WriteVector<T>(List<T> list) { WriteValue(typeof(List<T>), list); }

        public sbyte ReadInt8() { return m_reader.ReadSByte(); }
        public byte ReadUint8() { return m_reader.ReadByte(); }
        public bool ReadBool() { return m_reader.ReadBoolean(); }
        public short ReadInt16() { return m_reader.ReadInt16(); }
        public ushort ReadUint16() { return m_reader.ReadUInt16(); }
        public int ReadInt32() { return m_reader.ReadInt32(); }
        public uint ReadUint32() { return m_reader.ReadUInt32(); }
        public long ReadInt64() { return m_reader.ReadInt64(); }
        public ulong ReadUint64() { return m_reader.ReadUInt64(); }
        public float ReadFloat() { return m_reader.ReadSingle(); }
        public double ReadDouble() { return m_reader.ReadDouble(); }
        /// <summary>
        /// A negative length makes ReadBytes throw. If the stream ends early, ReadBytes returns
        /// fewer bytes, so a cut-off string decodes shorter instead of failing.
        /// </summary>
        public string ReadString() { return Encoding.UTF8.GetString(m_reader.ReadBytes(m_reader.ReadInt32())); }
        public T ReadObject<T>() where T : Serializable, new() { return (T)ReadValue(typeof(T)); }
        public List<T> ReadVector<T>() { return (List<T>)ReadValue(typeof(List<T>)); }

        /// <summary>Writes a value of a wire type: a number, bool, string, enum, List, array or Serializable.</summary>
        public void WriteValue(Type t, object v)
        {
            // An enum is written as its underlying type, so a byte-backed enum takes one byte.
            if (t.IsEnum) t = Enum.GetUnderlyingType(t);
            if (t == typeof(sbyte)) WriteInt8((sbyte)v);
            else if (t == typeof(byte)) WriteUint8((byte)v);
            else if (t == typeof(bool)) WriteBool((bool)v);
            else if (t == typeof(short)) WriteInt16((short)v);
            else if (t == typeof(ushort)) WriteUint16((ushort)v);
            else if (t == typeof(int)) WriteInt32((int)v);
            else if (t == typeof(uint)) WriteUint32((uint)v);
            else if (t == typeof(long)) WriteInt64((long)v);
            else if (t == typeof(ulong)) WriteUint64((ulong)v);
            else if (t == typeof(float)) WriteFloat((float)v);
            else if (t == typeof(double)) WriteDouble((double)v);
            else if (t == typeof(string)) WriteString((string)v);
            else if (t.IsArray || IsList(t))
            {
                Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = (IList)v;
                // A null list or array is written as count 0 and reads back as an empty
                // collection, not null.
                WriteInt32(list == null ? 0 : list.Count);
                if (list != null) foreach (object item in list) WriteValue(element, item);
            }
            else if (typeof(Serializable).IsAssignableFrom(t)) WriteObject((Serializable)v);
            else throw new NotSupportedException("Command cannot write " + t);
        }

        public object ReadValue(Type t)
        {
            // The underlying value is read recursively, then Enum.ToObject converts it to the enum
            // type; values with no named member pass through unchanged.
            if (t.IsEnum) return Enum.ToObject(t, ReadValue(Enum.GetUnderlyingType(t)));
            if (t == typeof(sbyte)) return ReadInt8();
            if (t == typeof(byte)) return ReadUint8();
            if (t == typeof(bool)) return ReadBool();
            if (t == typeof(short)) return ReadInt16();
            if (t == typeof(ushort)) return ReadUint16();
            if (t == typeof(int)) return ReadInt32();
            if (t == typeof(uint)) return ReadUint32();
            if (t == typeof(long)) return ReadInt64();
            if (t == typeof(ulong)) return ReadUint64();
            if (t == typeof(float)) return ReadFloat();
            if (t == typeof(double)) return ReadDouble();
            if (t == typeof(string)) return ReadString();
            if (t.IsArray)
            {
                int n = ReadInt32();
                // A negative count makes Array.CreateInstance throw, whereas the List branch below
                // just adds nothing and returns an empty list.
                Array arr = Array.CreateInstance(t.GetElementType(), n);
                for (int i = 0; i < n; i++) arr.SetValue(ReadValue(t.GetElementType()), i);
                return arr;
            }
            if (IsList(t))
            {
                int n = ReadInt32();
                IList list = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < n; i++) list.Add(ReadValue(t.GetGenericArguments()[0]));
                return list;
            }
            if (typeof(Serializable).IsAssignableFrom(t))
            {
                // This needs a public parameterless constructor. ReadObject's new() constraint
                // checks that only for the top-level type, so nested types fail at run time.
                Serializable obj = (Serializable)Activator.CreateInstance(t);
                obj.GetObjectData(new SerializationInfo(this, true));
                return obj;
            }
            throw new NotSupportedException("Command cannot read " + t);
        }

        /// <summary>
        /// Only List&lt;T&gt; itself counts, not IList or its subclasses; those go on to the
        /// Serializable check or throw.
        /// </summary>
        private static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
    }
}
