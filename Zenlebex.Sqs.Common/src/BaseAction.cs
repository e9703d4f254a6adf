/*
 * One step in an event's script. Each action is bound to a BaseEvent and its owner, reads its
 * settings from an XML node, and ends by setting IsFinish, which runs the OnActionFinish callback.
 * Subclasses override FromXml and ProcessAction. Skip has an effect only when _canSkip is set.
 */
using System.Xml;
using System;

namespace Zenlebex.Sqs.Common
{
	public class BaseAction
	{
		private uint _owner;
		private BaseEvent _ownEvent;
		private string _name;
		private bool _isFinish;
		private bool _isLast;
		//  是否可以被跳過
		protected bool _canSkip;
		//  是否正在處理
		protected bool _isProcessing;
		//  是否被跳過
		protected bool _isSkip;

		public uint Owner
		{
			get { return _owner; }
			protected set
			{
				_owner = value;
			}
		}
		public BaseEvent OwnEvent
		{
			get { return _ownEvent; }
			protected set
			{
				_ownEvent = value;
			}
		}
		public string Name
		{
			get { return _name; }
			protected set
			{
				_name = value;
			}
		}
		public bool IsLast
		{
			get { return _isLast; }
			set
			{
				_isLast = value;
			}
		}
		public bool IsFinish
		{
			get { return _isFinish; }
			protected set
			{
				// The callback fires only when the value changes from false to true, so setting it
				// to true a second time, or to false, runs nothing.
				if (_isFinish != value)
				{
					_isFinish = value;
					if(value)
					{
						OnFinish();
					}
				}
			}
		}

		public Action OnActionFinish = new Action(()=> {});
		
		public BaseAction(BaseEvent ownEvent)
		{
			OwnEvent = ownEvent;
	        Owner = ownEvent.Owner;
			_isFinish = false;
			_canSkip = false;
			_isProcessing = false;
			_isSkip = false;
		}
		public virtual BaseAction FromXml( XmlNode node)
		{
			Name = node.Name;
	        return this;
		}
		protected virtual void Update(float delta)
		{
		}
		public virtual void ProcessAction()
		{
			// A skipped action finishes at once and never enters the processing state.
			if( _isSkip)
			{
				IsFinish = true;
			}
			else
			{
				_isProcessing = true;
			}
		}
		public virtual void Skip()
		{
			if( _canSkip)
			{
				_isSkip = true;
			}
		}
		public virtual void Reset()
		{
			// _isSkip is not cleared, so a skipped action is still skipped after Reset.
			_isProcessing = false;
			_isFinish = false;
		}
		public virtual void Remove()
		{
			OwnEvent = null;
	        // Remove sets the field directly, so it never runs the finish callback, and it then
	        // swaps the callback for a no-op.
	        _isFinish = true;
	        _canSkip = false;
			_isProcessing = false;
			_isSkip = false;
			OnActionFinish = new Action(()=> {});
		}
		protected virtual void OnFinish()
		{
			OnActionFinish();
			_isProcessing = false;
	    }
	}
}
