/*
 * A script action that resets another event, named by its EventName attribute, for the same owner
 * as this action's event, then finishes at once.
 */
using System.Xml;
using Zenlebex.Sqs.Common;
using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Common
{
    public class ResetEventAction : BaseAction
    {
    	private string _eventName;

        public ResetEventAction(BaseEvent ownEvent) : base(ownEvent) { }
        public override BaseAction FromXml(XmlNode node)
        {
    		foreach (XmlAttribute att in node.Attributes)
    		{
    			switch (att.Name)
    			{
    				case "EventName":
    					_eventName = att.Value;
    					break;
    				
    				default:
    					break;
    			}
    			
    		}
    		return base.FromXml(node);
        }
    	public override void ProcessAction()
    	{
    		// If the EventName attribute is missing, _eventName is still null here.
    		EventSystem.ResetEvent(Owner, _eventName);
    		IsFinish = true;
    	}
    }
}
