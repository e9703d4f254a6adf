/*
 * Packs a recommended player's summary into a byte array the caller supplies and reads it back,
 * with Size() giving the byte count that array needs. The fixed 8-byte fields come first, then the
 * nickname, whose length varies, then the nested CharInfoData written through CustomSerializer.
 * Serialize and Deserialize must both follow this same order.
 */
using System.IO;

namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// 중요: 변수 추가나 변경시 Size() 함수도 확인할것.
    /// </summary>
    public struct RecommendPlayerInfoData:ICustomSerialize<RecommendPlayerInfoData>
    {
        /// <summary>
        /// 24 = 8 PlayerID + 8 LastActiveTime binary + 8 LastTimeToNow ticks; Size() adds the
        /// nickname and CharData sizes.
        /// </summary>
        const int MIN_DATA_SIZE = 24;

        public ulong PlayerID;                  // 8
        public System.DateTime LastActiveTime;  // Binary
        public System.TimeSpan LastTimeToNow;
        public string Nickname;
        public CharInfoData CharData;

        public override string ToString()
        {
            return "RecommendPlayerInfoData {PlayerID=" + PlayerID + ",LastActiveTime=" + LastActiveTime + ",Nickname=" + (Nickname ?? "(null)") + "}";
        }

        public void Serialize(RecommendPlayerInfoData v, ref byte[] dest)
        {
            MemoryStream stream = new MemoryStream(dest);
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(v.PlayerID);
            // Unlike the raw Ticks in PvPRecordData, ToBinary keeps the DateTimeKind, and
            // FromBinary restores it on read.
            writer.Write(v.LastActiveTime.ToBinary());
            writer.Write(v.LastTimeToNow.Ticks);
            SerialString.Write(ref writer, v.Nickname ?? "");
            CustomSerializer<CharInfoData>.Write(ref writer, v.CharData);
            writer.Close();
        }

        public void Deserialize(byte[] src, ref RecommendPlayerInfoData v)
        {
            MemoryStream stream = new MemoryStream(src);
            BinaryReader reader = new BinaryReader(stream);
            v.PlayerID = reader.ReadUInt64();
            v.LastActiveTime = System.DateTime.FromBinary(reader.ReadInt64());
            v.LastTimeToNow = new System.TimeSpan(reader.ReadInt64());
            v.Nickname = SerialString.Read(ref reader);
            v.CharData = CustomSerializer<CharInfoData>.Read(ref reader);
            reader.Close();
        }

        public int Size()
        {
            return MIN_DATA_SIZE + SerialString.GetByteCount(Nickname ?? "") + CustomSerializer<CharInfoData>.Size(CharData);
        }
    }

}
