// Stand-in for CSharpTest.Net.BPlusTree (serialization part), which no registry serves:
// only the members that NORROTO.API (BTreeNodeStore, Connection) calls.
using System;
using System.IO;
using System.Text;

namespace CSharpTest.Net.Serialization
{
    public interface ISerializer<T>
    {
        void WriteTo(T value, Stream stream);
        T ReadFrom(Stream stream);
    }

    /// <summary>Writes strings (null allowed) and unsigned integers in a compact binary form.</summary>
    public class PrimitiveSerializer : ISerializer<string>, ISerializer<ulong>
    {
        public static readonly ISerializer<string> String = new PrimitiveSerializer();
        public static readonly ISerializer<ulong> UInt64 = new PrimitiveSerializer();

        void ISerializer<ulong>.WriteTo(ulong value, Stream stream)
        {
            // 7 bits a byte, the high bit tells that more bytes follow
            while (value >= 0x80)
            {
                stream.WriteByte((byte)(value | 0x80));
                value >>= 7;
            }
            stream.WriteByte((byte)value);
        }

        ulong ISerializer<ulong>.ReadFrom(Stream stream)
        {
            ulong value = 0;
            for (int shift = 0; ; shift += 7)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    throw new EndOfStreamException();
                value |= (ulong)(b & 0x7F) << shift;
                if (b < 0x80)
                    return value;
            }
        }

        void ISerializer<string>.WriteTo(string value, Stream stream)
        {
            // the length is written plus one, so that 0 stands for null
            if (value == null)
            {
                UInt64.WriteTo(0, stream);
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            UInt64.WriteTo((ulong)bytes.Length + 1, stream);
            stream.Write(bytes, 0, bytes.Length);
        }

        string ISerializer<string>.ReadFrom(Stream stream)
        {
            ulong len = UInt64.ReadFrom(stream);
            if (len == 0)
                return null;
            byte[] bytes = new byte[len - 1];
            int read = 0;
            while (read < bytes.Length)
            {
                int n = stream.Read(bytes, read, bytes.Length - read);
                if (n <= 0)
                    throw new EndOfStreamException();
                read += n;
            }
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
