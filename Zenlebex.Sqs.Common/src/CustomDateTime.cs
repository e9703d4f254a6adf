/*
 * Wraps a tick count together with its DateTime. It is serialized as the single 8-byte tick value.
 */
using System;
using System.IO;

namespace Zenlebex.Sqs.Common {

	public struct CustomDateTime : ICustomSerialize<CustomDateTime> {
		public long TimeTick;
		public DateTime DateTime;

		public CustomDateTime (long timeTick) {
			TimeTick = timeTick;
			// A tick count outside DateTime's range makes this constructor throw.
			DateTime = new DateTime (timeTick);
		}

		public void Serialize (CustomDateTime v, ref byte[] dest) {
			MemoryStream stream = new MemoryStream (dest);
			BinaryWriter writer = new BinaryWriter (stream);

			writer.Write (v.TimeTick);

			writer.Close();
		}
		public void Deserialize (byte[] src, ref CustomDateTime v) {
			MemoryStream stream = new MemoryStream (src);
			BinaryReader reader = new BinaryReader (stream);

			v.TimeTick = reader.ReadInt64 ();
			// The Kind is not stored, so the rebuilt DateTime always has Unspecified kind.
			v.DateTime = new DateTime (v.TimeTick);

			reader.Close();
		}

		public int Size () {
			return CustomTypeSerializer.SIZEOF_LONG;
		}
	}
}
