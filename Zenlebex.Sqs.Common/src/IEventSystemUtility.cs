using Zenlebex.Sqs.Common.Class;
using System.Xml;

namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// give ability to universal client side & server side EventUtility
    /// </summary>
    public interface IEventSystemUtility
    {
        /// <summary>
        /// Builds a child event from an XML node, owned by ownEvent.
        /// </summary>
        BaseEvent LoadChildFromXml(XmlNode xml, BaseEvent ownEvent);
        BaseAction LoadActionFromXml(XmlNode xml, BaseEvent ownEvent);

        /// <summary>
        /// Same contract on client and server, so each side supplies its own player lookup.
        /// </summary>
        Player GetPlayer(uint id);
        /// <summary>
        /// Returns one flag per entry in indexs, in the same order.
        /// </summary>
        bool[] GetPlayerEventFlag(uint id, int[] indexs);
        void SetPlayerEventFlag(int index, bool value);
    }
}
