/*
 * Leaf condition that becomes satisfied when a button with the configured name is clicked. It
 * listens only between enable and disable, and with the default disable-on-finish it stops
 * listening after the first matching click. Only a reset sets it back to false.
 */
using System.Xml;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Common
{
    public class ButtonClickCondition: BaseCondition
    {
        private string _buttonName;
        public ButtonClickCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {
        }

        public override BaseEvent FromXml(XmlNode xml)
        {
            _children = null;
            _buttonName = xml.Attributes["ButtonName"].Value;
            return this;
        }

        private void OnButtonClick(string buttonName)
        {
            if (buttonName == _buttonName)
            {
                IsSatisfied = true;
            }
        }
        protected override void OnEnable()
        {
            EventCenter.RegisterButtonClickEvent(_buttonName, OnButtonClick);
        }
        protected override void OnDisable()
        {
            EventCenter.DeregisterButtonClickEvent(_buttonName, OnButtonClick);
        }
    }
}
