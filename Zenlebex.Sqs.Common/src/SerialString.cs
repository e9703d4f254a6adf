using System.IO;
using System.Text;

namespace Zenlebex.Sqs.Common
{   
    /// <summary>
    /// Strings are stored as an int32 byte count followed by UTF-16 little-endian bytes, two per
    /// char in the basic range.
    /// </summary>
    public class SerialString
    {
        public SerialString()
        {

        }

        private static byte[] Serialize(string str)
        {
            return System.Text.Encoding.Unicode.GetBytes(str);
        }

        private static string Deserialize(byte[] bytes)
        {
            return System.Text.Encoding.Unicode.GetString(bytes);
        }

        public static int GetByteCount(string str)
        {
            // For example, "abc" takes 6 bytes plus the 4-byte prefix, 10 in all.
            return System.Text.Encoding.Unicode.GetByteCount(str) + CustomTypeSerializer.SIZEOF_INT;
        }
        public static void Write(ref BinaryWriter binWriter, string str)
        {
            byte[] input = Serialize(str);
            binWriter.Write(input.Length);
            binWriter.Write(input);
        }

        public static string Read(ref BinaryReader binReader)
        {
            int size = binReader.ReadInt32();
            // Clamped, so a truncated stream gives a shorter string.
            return Deserialize(binReader.ReadBytes(ReadableCount(binReader, size)));
        }

        /// <summary>
        /// Caps the read at the bytes left in a seekable stream, so a corrupt large prefix cannot
        /// size an oversized read. A negative size is passed through unchanged. CustomSerializer
        /// reads its records through it too.
        /// </summary>
        internal static int ReadableCount(BinaryReader binReader, int size)
        {
            Stream stream = binReader.BaseStream;
            if (size > 0 && stream.CanSeek)
            {
                long remaining = stream.Length - stream.Position;
                if (remaining < size)
                    return remaining > 0 ? (int)remaining : 0;
            }
            return size;
        }
    }
}
