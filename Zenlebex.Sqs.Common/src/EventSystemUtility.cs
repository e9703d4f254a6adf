/*
 * Turns XML elements into event-tree objects by dispatching on the element name: each known name
 * builds the matching type, gives it the owning event, and returns what that object's FromXml
 * gives back. Condition and sub-event elements go through LoadChildFromXml, and action elements go
 * through LoadActionFromXml. Both return null for names they don't handle. The player lookup and
 * flag accessors do nothing by default, and every method is virtual so a subclass can replace
 * them.
 */
using System.Xml;
using Zenlebex.Sqs.Common.Class;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common {
    public class EventSystemUtility : IEventSystemUtility {
        /// <summary>
        /// XmlNode.Name is compared exactly and case-sensitively, so "andCondition" falls to the
        /// default branch. The result is whatever FromXml returns, not necessarily the object
        /// constructed here.
        /// </summary>
        public virtual BaseEvent LoadChildFromXml(XmlNode xml, BaseEvent ownEvent) {
            switch(xml.Name) {
            case "LevelEvent": {
                    // Only LevelEvent also receives ownEvent.Owner, so a null ownEvent throws
                    // here, while the other cases just pass it on.
                    LevelEvent subEvent = new LevelEvent(ownEvent.Owner, ownEvent);
                    return subEvent.FromXml(xml);
                }
			case "AndCondition" : {
				AndCondition subEvent = new AndCondition (ownEvent);
				return subEvent.FromXml (xml);
			}
			case "OrCondition" : {
				OrCondition subEvent = new OrCondition (ownEvent);
				return subEvent.FromXml (xml);
			}
			case "NotCondition" : {
				NotCondition subEvent = new NotCondition (ownEvent);
				return subEvent.FromXml (xml);
			}
			case "PreCondition" : {
				PreCondition subEvent = new PreCondition (ownEvent);
				return subEvent.FromXml (xml);
			}
			case "LevelCondition" : {
				LevelCondition subEvent = new LevelCondition (ownEvent);
				return subEvent.FromXml (xml);
			}
			case "ButtonClickCondition" : {
				ButtonClickCondition subEvent = new ButtonClickCondition(ownEvent);
				return subEvent.FromXml (xml);
			}
			case "TriggerEventCondition" : {
				TriggerEventCondition subEvent = new TriggerEventCondition(ownEvent);
				return subEvent.FromXml (xml);
			}
			case "EventCompleteCondition" : {
				EventCompleteCondition subEvent = new EventCompleteCondition(ownEvent);
				return subEvent.FromXml (xml);
			}
			case "MobDestroyCondition" : {
				MobDestroyCondition subEvent = new MobDestroyCondition(ownEvent);
				return subEvent.FromXml (xml);
			}
			case "MobDeathCondition" : {
                    MobDeathCondition subEvent = new MobDeathCondition(ownEvent);
                    return subEvent.FromXml(xml);
                }
			case "AttributeCompareCondition" : {
				AttributeCompareCondition subEvent = new AttributeCompareCondition(ownEvent);
				return subEvent.FromXml (xml);
			}
			case "UseSkillCondition" : {
				UseSkillCondition subEvent = new UseSkillCondition(ownEvent);
				return subEvent.FromXml (xml);
                }
            default:
                // After logging, control falls through to return null, so callers must handle a
                // null child.
                CommonLogger.Error("[BaseEvent.FromXml] Node Name " + xml.Name + " doesn't defined.");
                break;
            }
            return null;
        }

        public virtual BaseAction LoadActionFromXml(XmlNode xml, BaseEvent ownEvent) {
            // With no default branch, an unknown action name returns null without logging, unlike
            // the child loader.
            switch(xml.Name) {
                case "ControlInteractiveObjAction" : {
						ControlInteractiveObjAction action = new ControlInteractiveObjAction(ownEvent);
                        return action.FromXml(xml);                   
                   }
            case "WaitAction" : {
                    WaitAction action = new WaitAction(ownEvent);
                    return action.FromXml(xml);
                }
            case "LogAction" : {
                    LogAction action = new LogAction(ownEvent);
                    return action.FromXml(xml);
                }
            case "ResetEventAction" : {
                    ResetEventAction action = new ResetEventAction(ownEvent);
                    return action.FromXml(xml);
                }
            case "WaitButtonClickAction" : {
                    WaitButtonClickAction action = new WaitButtonClickAction(ownEvent);
                    return action.FromXml(xml);
                }
            }

            return null;
        }

        public virtual Player GetPlayer(uint id)
        {
            // The base class returns null for every id.
            return null;
        }

        public virtual bool[] GetPlayerEventFlag(uint id, int[] indexs)
        {
            // Returns a zero-length array whatever indexs contains.
            return new bool[0];
        }

        /// <summary>
        /// The base class discards the write, and unlike the getter it takes no player id.
        /// </summary>
        public virtual void SetPlayerEventFlag(int index, bool value)
        {
        }
    }
}
