/*
 * Waits for a named button to be clicked. FromXml reads the button name and the skip flag.
 * ProcessAction subscribes OnButtonClick to EventCenter under that name, and a matching click
 * marks the action finished. OnFinish, Reset and Remove each unsubscribe, but only when
 * _isProcessing shows that ProcessAction actually subscribed.
 */
using System.Collections.Generic;
using System.Xml;

namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// 点击按钮Action
    /// </summary>
    public class WaitButtonClickAction : BaseAction
    {
        string _buttonName;

        public WaitButtonClickAction(BaseEvent ownEvent) : base(ownEvent)
        {
        }

        public override BaseAction FromXml(XmlNode node)
        {
            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "ButtonName":
                        _buttonName = attr.Value;
                        break;
                    case "CanSkip":
                        _canSkip = bool.Parse(attr.Value);
                        break;
                }
            }
            return base.FromXml(node);
        }

        public override void ProcessAction()
        {
            // A skipped action finishes at once without subscribing. This leaves _isProcessing
            // false, so a later Reset or Remove does not try to unsubscribe.
            if (this._isSkip)
            {
                this.IsFinish = true;
                return;
            }
            EventCenter.RegisterButtonClickEvent(this._buttonName, this.OnButtonClick);
            this._isProcessing = true;
        }

        public override void Reset()
        {
            if (this._isProcessing)
            {
                // Passes the same name and delegate as ProcessAction so that the matching
                // registration is removed.
                EventCenter.DeregisterButtonClickEvent(this._buttonName, this.OnButtonClick);
            }
            this._isProcessing = false;
            this.IsFinish = false;
        }

        public override void Remove()
        {
            if (this._isProcessing)
            {
                EventCenter.DeregisterButtonClickEvent(this._buttonName, this.OnButtonClick);
            }
            base.Remove();
        }

        void OnButtonClick(string btnName)
        {
            // The handler still compares names, so a click on any other button leaves the action
            // waiting.
            if (btnName == this._buttonName)
            {
                this.IsFinish = true;
            }
        }

        protected override void OnFinish()
        {
            if (this._isProcessing)
            {
                EventCenter.DeregisterButtonClickEvent(this._buttonName, this.OnButtonClick);
            }
            base.OnFinish();
        }
    }
}
