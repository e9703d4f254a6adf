/*
 * Writes and reads structs that serialize themselves through ICustomSerialize. Each record is an
 * int byte count followed by the struct's own bytes, and an array is an int element count followed
 * by such records. The Size methods return the byte totals those writers produce, so callers can
 * size buffers before writing.
 */
using System.Collections.Generic;
using System.IO;

namespace Zenlebex.Sqs.Common
{
    public class CustomSerializer<T> where T : struct, ICustomSerialize<T>
    {
        public static void Write(ref BinaryWriter binWriter, T obj)
        {
            int size = obj.Size();
            byte[] input = new byte[size];
            obj.Serialize(obj, ref input);
            binWriter.Write(size);
            binWriter.Write(input);
        }

        /// <summary>
        /// Serialize and Deserialize work on bare bytes with no length prefix, unlike Write and
        /// Read.
        /// </summary>
        public static byte[] Serialize(object obj)
        {
            T data = (T)obj;
            byte[] input = new byte[data.Size()];
            data.Serialize(data, ref input);
            return input;
        }

        public static object Deserialize(byte[] source)
        {
            T data = new T();
            data.Deserialize(source, ref data);
            return data;
        }

        public static T Read(ref BinaryReader binReader)
        {
            int size = binReader.ReadInt32();
            T instance = new T();
            // The prefix is capped at the bytes left in a seekable stream, so a truncated record
            // yields fewer bytes; a negative prefix makes ReadBytes throw.
            instance.Deserialize(binReader.ReadBytes(SerialString.ReadableCount(binReader, size)), ref instance);
            return instance;
        }

        public static int Size(T obj)
        {
            return obj.Size() + CustomTypeSerializer.SIZEOF_INT;
        }

        public static int SizeArray(T[] arr)
        {
            if (arr == null)
            {
                return CustomTypeSerializer.SIZEOF_INT;
            }
            else
            {
                int size = 0;
                for (int i = 0; i < arr.Length; i++)
                {
                    size += Size(arr[i]);
                }
                size += CustomTypeSerializer.SIZEOF_INT;
                return size;
            }
        }

        public static void WriteArray(ref BinaryWriter binWriter, T[] arr)
        {
            if (arr == null)
            {
                // A null array is written as count zero, so it reads back as an empty array.
                binWriter.Write(0);
            }
            else
            {
                binWriter.Write(arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    Write(ref binWriter, arr[i]);
                }
            }
        }

        public static T[] ReadArray(ref BinaryReader binReader)
        {
            int arrSize = binReader.ReadInt32();
            if (arrSize < 0)
                throw new InvalidDataException("Invalid array length: " + arrSize);
            // The list grows as records arrive instead of being preallocated from the stored
            // count.
            List<T> arr = new List<T>();
            for (int i = 0; i < arrSize; i++)
            {
                arr.Add(Read(ref binReader));
            }
            return arr.ToArray();
        }
    }
}
