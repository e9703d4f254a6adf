using Zenlebex.Sqs.Common;
using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// new customserialize for easy build & ILSpy debug
    /// struct MyStructName : ICustomSerialize<MyStructName>
    /// {
    ///     new MyStructName();
    ///     public void Serialize( MyStructName src, ref byte[] dest)
    ///     {
    ///     }
    ///     
    ///     public void Deserialize( byte[] data, ref MyStructName dest)
    ///     {
    ///     }
    ///     
    ///     public int Size()
    ///     {
    ///     }
    /// }
    /// RegisterCustomSerialize(CustomTypeCode.MyStructName, CreateCustomSerializeInstance<MyStructName>());
    /// </summary>
    public interface ICustomSerialize<T> where T : struct, ICustomSerialize<T>
    {
        /// <summary>
        /// Writes src into dest; dest is passed by ref so the buffer can be replaced.
        /// </summary>
        void Serialize(T src, ref byte[] dest);
        /// <summary>
        /// Fills dest from src; dest is passed by ref because T is a struct.
        /// </summary>
        void Deserialize(byte[] src, ref T dest);
        /// <summary>
        /// Byte size of one serialized value, used to size buffers.
        /// </summary>
        int Size();
    }
}
