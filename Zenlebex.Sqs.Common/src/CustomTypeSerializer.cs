/*
 * Converts Unity vectors, Guid, DateTime, TimeSpan and unsigned integers to and from byte arrays.
 * Each method takes or returns object and casts inside. The bytes come from BitConverter, so they
 * follow the machine's byte order. When the array is null or the wrong length, the deserializers
 * return the type's default value instead of throwing.
 */
using UnityEngine;
using System;
using System.Text;
using Zenlebex.Sqs;

namespace Zenlebex.Sqs.Common {
	/*
	 * 基本型態序列化
	 */
	public static class CustomTypeSerializer {

		/// <summary>
		/// These byte widths serve as the offsets and length checks below.
		/// </summary>
		public const int SIZEOF_FLOAT = 4;
		public const int SIZEOF_LONG = 8;
		public const int SIZEOF_INT = 4;
		public const int SIZEOF_VECTOR2 = 8;
		public const int SIZEOF_VECTOR3 = 12;
		public const int SIZEOF_VECTOR4 = 16;

		public static byte[] SerializeVector2 (object obj) {
			// Throws InvalidCastException unless obj is a boxed Vector2.
			Vector2 v = (Vector2)obj;
			byte[] dest = new byte[SIZEOF_VECTOR2];
			
			// x goes to bytes 0–3 and y to bytes 4–7.
			Array.Copy (BitConverter.GetBytes (v.x), 0, dest, 0, SIZEOF_FLOAT);
			Array.Copy (BitConverter.GetBytes (v.y), 0, dest, SIZEOF_FLOAT, SIZEOF_FLOAT);
			return dest;
		}
		public static object DeserializeVector2 (byte[] source) {
			// The vector deserializers accept longer arrays and read only the leading bytes.
			// Shorter arrays give a zero vector.
			if (source == null || source.Length < SIZEOF_VECTOR2)
				return default(Vector2);

			return new Vector2() {
				x = BitConverter.ToSingle(source, 0),
				y = BitConverter.ToSingle(source, SIZEOF_FLOAT)
			};
		}
		public static byte[] SerializeVector3 (object obj) {
			Vector3 v = (Vector3)obj;
			byte[] dest = new byte[SIZEOF_VECTOR3];
			
			Array.Copy (BitConverter.GetBytes (v.x), 0, dest, 0, SIZEOF_FLOAT);
			Array.Copy (BitConverter.GetBytes (v.y), 0, dest, SIZEOF_FLOAT, SIZEOF_FLOAT);
			Array.Copy (BitConverter.GetBytes (v.z), 0, dest, SIZEOF_FLOAT + SIZEOF_FLOAT, SIZEOF_FLOAT);
			return dest;
		}
		public static object DeserializeVector3 (byte[] source) {
			if (source == null || source.Length < SIZEOF_VECTOR3)
				return default(Vector3);
			
			return new Vector3() {
				x = BitConverter.ToSingle(source, 0),
				y = BitConverter.ToSingle(source, SIZEOF_FLOAT),
				z = BitConverter.ToSingle(source, SIZEOF_FLOAT + SIZEOF_FLOAT)
			};
		}
		public static byte[] SerializeVector4 (object obj) {
			Vector4 v = (Vector4)obj;
			byte[] dest = new byte[SIZEOF_VECTOR4];
			
			// w is stored first: w in bytes 0–3, x in 4–7, y in 8–11, z in 12–15.
			// DeserializeVector4 reads the same order.
			Array.Copy (BitConverter.GetBytes (v.w), 0, dest, 0, SIZEOF_FLOAT);
			Array.Copy (BitConverter.GetBytes (v.x), 0, dest, SIZEOF_FLOAT, SIZEOF_FLOAT);
			Array.Copy (BitConverter.GetBytes (v.y), 0, dest, SIZEOF_FLOAT + SIZEOF_FLOAT, SIZEOF_FLOAT);
			Array.Copy (BitConverter.GetBytes (v.z), 0, dest, SIZEOF_VECTOR3, SIZEOF_FLOAT);
			return dest;
		}
		public static object DeserializeVector4 (byte[] source) {
			if (source == null || source.Length < SIZEOF_VECTOR4)
				return default(Vector4);
			
			return new Vector4() {
				w = BitConverter.ToSingle(source, 0),
				x = BitConverter.ToSingle(source, SIZEOF_FLOAT),
				y = BitConverter.ToSingle(source, SIZEOF_FLOAT + SIZEOF_FLOAT),
				z = BitConverter.ToSingle(source, SIZEOF_VECTOR3)
			};
		}
		
		public static byte[] SerializeGuid (object obj) {
			return ((Guid) obj).ToByteArray ();
		}
		public static object DeserializeGuid (byte[] source) {
			// A Guid is 16 bytes, the same as SIZEOF_VECTOR4. Any other length yields Guid.Empty.
			if (source == null || source.Length != SIZEOF_VECTOR4)
				return default(Guid);
			
			return new Guid (source);
		}
		
		public static byte[] SerializeDateTime (object obj) {
			// ToBinary packs the Kind into the 64-bit value, and FromBinary decodes it again.
			return BitConverter.GetBytes(((DateTime) obj).ToBinary());
		}
		public static object DeserializeDateTime (byte[] source) {
			if (source == null || source.Length != SIZEOF_LONG)
				return default(DateTime);
			
			return DateTime.FromBinary(BitConverter.ToInt64(source, 0));
		}
		
		public static byte[] SerializeTimeSpan (object obj) {
			// Only the tick count is stored, in 8 bytes.
			return BitConverter.GetBytes(((TimeSpan) obj).Ticks);
		}
		public static object DeserializeTimeSpan (byte[] source) {
			if (source == null || source.Length != SIZEOF_LONG)
				return default(TimeSpan);
			
			return new TimeSpan(BitConverter.ToInt64(source, 0));
		}

		public static byte[] SerializeUlong (object obj) {
			ulong v = (ulong)obj;
			return BitConverter.GetBytes (v);
		}
		public static object DeserializeUlong (byte[] source) {
			// The integer deserializers need exactly the right width and return zero otherwise.
			if (source == null || source.Length != SIZEOF_LONG)
				return 0ul;
			
			return BitConverter.ToUInt64(source, 0);
		}
		public static byte[] SerializeUint (object obj) {
			uint v = (uint)obj;
			return BitConverter.GetBytes (v);
		}
		public static object DeserializeUint (byte[] source) {
			if (source == null || source.Length != SIZEOF_INT)
				return 0u;
			
			return BitConverter.ToUInt32(source, 0);
		}
		public static byte[] SerializeUshort (object obj) {
			ushort v = (ushort)obj;
			return BitConverter.GetBytes (v);
		}
		public static object DeserializeUshort (byte[] source) {
			if (source == null || source.Length != sizeof(ushort))
				return (ushort)0;
			
			return BitConverter.ToUInt16(source, 0);
		}
	}
}
