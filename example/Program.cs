/*
 * Runs three separate client-side calls one after another and prints each result. It builds a
 * login contract, fills a default config contract from an XML element, and collects the serializer
 * pairs the library registers so that one CharInfoData can go to bytes and back. Only the
 * serializers dictionary links two steps: the registration call must fill it before the lookup by
 * typeof(CharInfoData).
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ExitGames.Client.Photon;
using Zenlebex.Sqs.Common;
using Zenlebex.Sqs.Protocol;

namespace Zenlebex.Sqs.Example
{
    /// <summary>
    /// Calls the library as the game's client does: a login request, a config contract filled
    /// from XML, and one CharInfoData sent through the registered wire functions and back.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The enums are cast down to the byte and short the contract stores, and the next line
            // casts them back so the printout shows names rather than numbers.
            var login = new LoginRequestContract((byte)OpCode.Login) { Account = "alice", Password = "secret", NickName = "Ali", AccountType = (short)AccountType.Guest };
            Console.WriteLine("login " + (OpCode)login.Code + ": " + login.Account + " / " + login.NickName + " / " + (AccountType)login.AccountType);

            var doc = new XmlDocument();
            doc.LoadXml("<Default><BundleVersion>1.2.0</BundleVersion><ShortVersionCode>120</ShortVersionCode><UpdateVersionURL>https://update.example/</UpdateVersionURL></Default>");
            var config = new DefaultConfigContract((byte)OpCode.DefaultConfig) { pluginConfigType = PluginConfigType.Default };
            // The root element, Default, is passed rather than the XmlDocument itself.
            config.SetConfigData(doc.DocumentElement);
            Console.WriteLine("config: " + config.BundleVersion + " " + config.ShortVersionCode + " " + config.UpdateVersionURL);

            var serializers = new Dictionary<Type, KeyValuePair<SerializeMethod, DeserializeMethod>>();
            // For each type the library offers, the lambda keeps its serialize and deserialize
            // pair by type and ignores the code.
            CustomSerializeUtil.Instance.RegisterSerializeDataClient((type, code, serialize, deserialize) =>
            {
                // The indexer assignment means a type offered twice keeps its latest pair instead
                // of throwing.
                serializers[type] = new KeyValuePair<SerializeMethod, DeserializeMethod>(serialize, deserialize);
                return true;
            });
            var sent = new CharInfoData { CharID = 1001, CharTypeID = 7, OwnerMemberID = 42, Exp = 1500, AIType = 2, EquipIDs = new ulong[] { 11, 12 } };
            // Throws KeyNotFoundException if the registration never offered CharInfoData.
            KeyValuePair<SerializeMethod, DeserializeMethod> wire = serializers[typeof(CharInfoData)];
            byte[] bytes = wire.Key(sent);
            // The deserializer returns object, so a delegate that yields another type makes this
            // cast throw InvalidCastException.
            var received = (CharInfoData)wire.Value(bytes);
            Console.WriteLine(serializers.Count + " wire types; " + bytes.Length + " bytes back as " + received);
        }
    }
}
