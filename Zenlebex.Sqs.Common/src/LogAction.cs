/*
 * A script action that writes its Log attribute to the debug log and finishes in the same call.
 */
using System.Xml;
using Zenlebex.Sqs.Common;
using Zenlebex.Sqs.Common.Class;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common
{
    public class LogAction : BaseAction
    {
        private string _log;

        public LogAction(BaseEvent ownEvent) : base(ownEvent) { }
        public override BaseAction FromXml(XmlNode node)
        {
            foreach (XmlAttribute att in node.Attributes)
            {
                switch (att.Name)
                {
                    case "Log":
                        _log = att.Value;
                        break;

                    default:
                        break;
                }

            }
            return base.FromXml(node);
        }
    	public override void ProcessAction()
    	{
    		// Runs the same way whether or not the action was skipped.
    		CommonLogger.Debug(_log);
            IsFinish = true;
    	}
        public override void Reset()
        {
            // Unlike BaseAction.Reset, this leaves _isProcessing unchanged. Setting IsFinish to
            // false never fires the finish callback.
            IsFinish = false;
        }
    }
}
