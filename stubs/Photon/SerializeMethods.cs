// Stand-in for Photon's custom type delegates, as the client's register call takes them.
namespace ExitGames.Client.Photon
{
    public delegate byte[] SerializeMethod(object customObject);

    public delegate object DeserializeMethod(byte[] serializedCustomObject);
}
