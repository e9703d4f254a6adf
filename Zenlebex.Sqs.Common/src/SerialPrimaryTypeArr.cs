/*
 * Writes and reads arrays of primitive values as an int element count followed by each element in
 * BinaryWriter's native encoding, dispatching on the element type's TypeCode. TypeHelper measures
 * a type by emitting a dynamic method around the IL sizeof opcode. GetBytesSize uses that measure
 * to predict how many bytes Write produces. Types outside the ten handled type codes throw when
 * written or read.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Zenlebex.Sqs.Common
{
    public static class TypeHelper
    {
        // Nullable<T>
        public static int SizeOf<T>(T? obj) where T : struct
        {
            // A null value throws; otherwise the measured type is Nullable<T>, which includes its
            // HasValue flag, not T alone.
            if (!obj.HasValue)
                throw new ArgumentNullException("obj");
            return SizeOf(typeof(T?));
        }

        public static int SizeOf<T>(T obj)
        {
            // Measures the runtime type of the value; for a reference type the IL sizeof gives the
            // size of a reference, not of the object.
            if (obj == null)
                throw new ArgumentNullException("obj");
            return SizeOf(obj.GetType());
        }

        public static int SizeOf(this Type type)
        {
            // A new dynamic method is built and compiled on every call, and this needs a runtime
            // that supports System.Reflection.Emit.
            System.Reflection.Emit.DynamicMethod method = new System.Reflection.Emit.DynamicMethod("SizeOf", typeof(int), Type.EmptyTypes);
            System.Reflection.Emit.ILGenerator il = method.GetILGenerator();
            il.Emit(System.Reflection.Emit.OpCodes.Sizeof, type);
            il.Emit(System.Reflection.Emit.OpCodes.Ret);
            Func<int> func = (Func<int>)method.CreateDelegate(typeof(Func<int>));
            return func();
        }
    }
    public class SerialPrimaryTypeArr<T> where T : struct
    {
        public static int GetBytesSize(T[] arr)
        {
            // Element size times count plus the count prefix: three ints take 4 × 3 bytes plus
            // SIZEOF_INT.
            return TypeHelper.SizeOf(typeof(T)) * arr.Length + CustomTypeSerializer.SIZEOF_INT;
        }

        private static void Writer(Type type, ref BinaryWriter binWriter, T value)
        {
            // Type.GetTypeCode picks the BinaryWriter overload. Because value is already T,
            // ChangeType returns it boxed as T and the cast unboxes it to the matching primitive.
            // Byte, SByte, Decimal and other codes fall to the default and throw.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    binWriter.Write((bool)Convert.ChangeType(value, typeof(T)));
                    break;
                case TypeCode.Char:
                    binWriter.Write((char)Convert.ChangeType(value, typeof(T)));
                    break;
                case TypeCode.Double:
                    binWriter.Write((double)Convert.ChangeType(value, typeof(T)));
                    break;
                case TypeCode.Int16:
                    binWriter.Write((short)Convert.ChangeType(value, typeof(T)));
                    break;
                case TypeCode.Int32:
                    binWriter.Write((int)Convert.ChangeType(value, typeof(T)));
                    break;
                case TypeCode.Int64:
                    binWriter.Write((long)Convert.ChangeType(value, typeof(T)));
                    break;
                case TypeCode.Single:
                    binWriter.Write((float)Convert.ChangeType(value, typeof(T)));
                    break;
                case TypeCode.UInt16:
                    binWriter.Write((ushort)Convert.ChangeType(value, typeof(T)));
                    break;
                case TypeCode.UInt32:
                    binWriter.Write((uint)Convert.ChangeType(value, typeof(T)));
                    break;
                case TypeCode.UInt64:
                    binWriter.Write((ulong)Convert.ChangeType(value, typeof(T)));
                    break;
                default:
                    throw new Exception("Serialize type would be only numbers.");
            }
        }

        private static T Read(Type type, ref BinaryReader binReader)
        {
            // Each case reads the primitive width that Writer wrote for the same type code, so
            // reads and writes stay aligned.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return (T)Convert.ChangeType(binReader.ReadBoolean(), typeof(T));
                case TypeCode.Char:
                    return (T)Convert.ChangeType(binReader.ReadChar(), typeof(T));
                case TypeCode.Double:
                    return (T)Convert.ChangeType(binReader.ReadDouble(), typeof(T));
                case TypeCode.Int16:
                    return (T)Convert.ChangeType(binReader.ReadInt16(), typeof(T));
                case TypeCode.Int32:
                    return (T)Convert.ChangeType(binReader.ReadInt32(), typeof(T));
                case TypeCode.Int64:
                    return (T)Convert.ChangeType(binReader.ReadInt64(), typeof(T));
                case TypeCode.Single:
                    return (T)Convert.ChangeType(binReader.ReadSingle(), typeof(T));
                case TypeCode.UInt16:
                    return (T)Convert.ChangeType(binReader.ReadUInt16(), typeof(T));
                case TypeCode.UInt32:
                    return (T)Convert.ChangeType(binReader.ReadUInt32(), typeof(T));
                case TypeCode.UInt64:
                    return (T)Convert.ChangeType(binReader.ReadUInt64(), typeof(T));
                default:
                    throw new Exception("Serialize type would be only numbers.");
            }
        }

        public static void Write(ref BinaryWriter binWriter, T[] arr)
        {
            if (arr == null)
            {
                // A null array is written as count zero, so it reads back as an empty array rather
                // than null.
                binWriter.Write(0);
            }
            else
            {
                binWriter.Write(arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    Writer(typeof(T), ref binWriter, arr[i]);
                }
            }
        }
        
        public static T[] Read(ref BinaryReader binReader)
        {
            // A negative count is rejected. A count larger than the data makes BinaryReader throw
            // on reading past the end, since elements are read one by one into a growing list.
            int arrSize = binReader.ReadInt32();
            if (arrSize < 0)
                throw new InvalidDataException("Invalid array length: " + arrSize);
            List<T> arr = new List<T>();
            for (int i = 0; i < arrSize; i++)
            {
                arr.Add(Read(typeof(T), ref binReader));
            }
            return arr.ToArray();
        }
    }
}
