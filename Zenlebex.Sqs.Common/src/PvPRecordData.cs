/*
 * Packs one PvP match record into a byte array the caller supplies and reads it back, with Size()
 * giving the bytes that array needs. Both methods must keep the same field order, which is not the
 * declaration order: the name goes last.
 */
using System.IO;

namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// 중요: 변수 추가나 변경시 Size() 함수도 확인할것.
    /// </summary>
    public struct PvPRecordData:ICustomSerialize<PvPRecordData>
    {
        /// <summary>
        /// 25 = 1 byte BeWin + 8 OpponentID + 8 RatingDiff + 8 CreateTime ticks; Size() adds the
        /// name's bytes.
        /// </summary>
        const int MIN_DATA_SIZE = 25;

        public bool BeWin;                          // 0|1
        public ulong OpponentID;                    // 8
        public string OpponentName;
        public ulong RatingDiff;                    // 8
        public System.DateTime CreateTime;          // 8


        public void Serialize(PvPRecordData v, ref byte[] dest)
        {
            // A MemoryStream over an existing array cannot grow, so dest must already hold Size()
            // bytes or the writes throw.
            MemoryStream stream = new MemoryStream(dest);
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(v.BeWin);
            writer.Write(v.OpponentID);
            writer.Write(v.RatingDiff);
            writer.Write(v.CreateTime.Ticks);
            
            SerialString.Write(ref writer, v.OpponentName ?? "");

            writer.Close();
        }

        public void Deserialize(byte[] src, ref PvPRecordData v)
        {
            MemoryStream stream = new MemoryStream(src);
            BinaryReader reader = new BinaryReader(stream);
            v.BeWin = reader.ReadBoolean();
            v.OpponentID = reader.ReadUInt64();
            v.RatingDiff = reader.ReadUInt64();
            // Only Ticks were stored, so the DateTimeKind comes back as Unspecified.
            v.CreateTime = new System.DateTime(reader.ReadInt64());
            v.OpponentName = SerialString.Read(ref reader);
            reader.Close();
        }

        public int Size()
        {
            return MIN_DATA_SIZE + SerialString.GetByteCount(OpponentName ?? "");
        }
    }
}
