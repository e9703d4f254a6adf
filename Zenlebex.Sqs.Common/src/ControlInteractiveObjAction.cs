/*
 * A script action that drives a named interactive object through InteractionManager. FromXml reads
 * Target, Action and CanSkip, then builds a parameter array whose shape depends on the action.
 * ProcessAction passes that array in a single call and finishes straight away.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Zenlebex.Sqs.Common.Class;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Common
{
    public class ControlInteractiveObjAction : BaseAction
    {
        private string _targetName;
        private InteractionManager.InteractiveAction _action;
        private object[] _param;

        public ControlInteractiveObjAction(BaseEvent ownEvent) : base(ownEvent) { }

        public override BaseAction FromXml(XmlNode node)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (XmlAttribute att in node.Attributes)
            {
                switch (att.Name)
                {
                    case "Target":
                        _targetName = att.Value;
                        break;
                    case "Action":
                        _action = (InteractionManager.InteractiveAction)System.Enum.Parse(typeof(InteractionManager.InteractiveAction), att.Value);
                        break;
                    case "CanSkip":
                        _canSkip = bool.Parse(att.Value);
                        break;
                    default:
                        // Any other attribute is kept by name, for the per-action parameters built
                        // below.
                        dic.Add(att.Name, att.Value);
                        break;
                }
            }
            // If an attribute the chosen action needs is missing, the dictionary lookup throws
            // KeyNotFoundException. Actions not listed here leave _param null.
            switch (_action)
            {
                case InteractionManager.InteractiveAction.PlayMotion:
                    _param = new object[1];
                    _param[0] = (MotionIDType)Enum.Parse(typeof(MotionIDType), dic["MotionID"]);
                    break;
                case InteractionManager.InteractiveAction.ChangeTransform:
                    // The layout is position, then a rotation built from the Euler angles in the
                    // Rotation attribute, then the duration.
                    _param = new object[3];
                    _param[0] = CommonUtility.ParseStringToVector3(dic["Position"]);
                    _param[1] = UnityEngine.Quaternion.Euler(CommonUtility.ParseStringToVector3(dic["Rotation"]));
                    _param[2] = float.Parse(dic["Time"]);
                    break;
                case InteractionManager.InteractiveAction.Destroy:
                    _param = new object[1];
                    _param[0] = float.Parse(dic["Time"]);
                    break;
                default:
                    break;
            }
            return base.FromXml(node);
        }
     
        public override void ProcessAction()
        {
            // When skipped, the duration slot is set to 0 (index 2 for ChangeTransform, index 0
            // for Destroy). The object is still acted on, but with a time of 0.
            if (_isSkip)
            {
                if (_action == InteractionManager.InteractiveAction.ChangeTransform)
                {
                    _param[2] = 0f;
                }
                else if (_action == InteractionManager.InteractiveAction.Destroy)
                {
                    _param[0] = 0f;
                }
            }
            InteractionManager.ActInteractiveObject(_targetName, _action, _param);
            // The action finishes in this same call; nothing here waits for the interaction to
            // complete.
            IsFinish = true;
        }
    }
}
