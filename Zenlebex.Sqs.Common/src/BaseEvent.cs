/*
 * Base node of a tree of events built from XML, where each node may have child events and a parent
 * it reports to. Satisfying a node sets IsSatisfied, which by default sets IsFinish. A change of
 * IsFinish asks the parent to recheck its own satisfaction and, once finished, disables the node,
 * so results climb the tree one level at a time. Enabling and disabling flow downward, because the
 * default OnEnable and OnDisable copy the node's state onto every child. Owner IDs also flow
 * downward through the Owner setter.
 */
using System.Collections.Generic;
using System.Xml;

namespace Zenlebex.Sqs.Common
{
    public class BaseEvent
    {
        #region 精灵相关属性，方法以及变量

        /// <summary>
        /// 如果是组合事件，其子事件不一定能立刻获得并赋值，因为精灵目前没有下载
        /// 所以组合事件的子事件获取，需要在精灵请求下载的地方请求
        /// 实际上，现在已经有了EventManager并且可以在加载时统一获取子事件并赋值
        /// </summary>
        protected BaseEvent[] _children;
        /// <summary>
        /// 可以直接用该变量给所有子事件指定事件持有者的ID
        /// 事件基类中的设置Owner的接口，会遍历所有子事件，并调用他们的接口。
        /// </summary>
        protected uint _owner;
        /// <summary>
        /// 组合事件，向自身发送信息
        /// _ownEvent可能为空
        /// </summary>
        private BaseEvent _ownEvent;

        /// <summary>
        /// 可能是组合事件，需要根据子事件的完成状态决定
        /// </summary>
        private bool _isSatisfied;
        /// <summary>
        /// 可能是组合事件，需要根据子事件的完成状态决定
        /// </summary>
        private bool _isFinish;
        /// <summary>
        /// 可能是组合事件，需要根据子事件的完成状态决定
        /// </summary>
        private bool _isEnable;

        /// <summary>
        /// 子事件
        /// </summary>
        public BaseEvent[] Children { get { return _children; } }

        /// <summary>
        /// 事件持有者的设置会自动分配给所有子事件
        /// </summary>
        public uint Owner
        {
            get { return _owner; }
            protected set
            {
                // Only a change propagates. Each child's own setter then pushes the value further
                // down, so one assignment updates the whole subtree.
                if (_owner != value)
                {
                    _owner = value;
                    //设置自身的Owner时，给子事件也赋值；
                    if (Children != null && Children.Length > 0)
                    {
                        for (int i = 0; i < Children.Length; i++)
                        {
                            Children[i].Owner = _owner;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 当某事件满足条件时，事件对应精灵的IsFinish属性需要设置为true
        /// </summary>
        public bool IsSatisfied
        {
            get { return _isSatisfied; }
            protected set
            {
                // Callbacks fire only on an actual change, so setting the same value twice does
                // not re-run OnSatisfied or OnUnsatisfied.
                if (_isSatisfied != value)
                {
                    _isSatisfied = value;
                    if (_isSatisfied)
                    {
                        OnSatisfied();
                    }
                    else
                    {
                        OnUnsatisfied();
                    }
                }
            }
        }
        /// <summary>
        /// 事件完成与否标识
        /// </summary>
        public bool IsFinish
        {
            get { return _isFinish; }
            set
            {
                // The parent recheck in OnFinishStateChanged runs only when the finish state
                // actually flips.
                if (_isFinish != value)
                {
                    _isFinish = value;
                    OnFinishStateChanged();
                }
            }
        }
        /// <summary>
        /// 事件开启的接口，由事件涵盖的功能由派生类实现
        /// </summary>
        public virtual bool IsEnable
        {
            get
            {
                return _isEnable;
            }
            protected set
            {
                // OnEnable and OnDisable run only when the value flips. Leaf conditions use them
                // to register and deregister their listeners.
                if (_isEnable != value)
                {
                    _isEnable = value;
                    if (value)
                    {
                        OnEnable();
                    }
                    else
                    {
                        OnDisable();
                    }
                }
            }
        }
        #endregion

        #region 派生类可更改的变量
        /// <summary>
        /// 此变量为了防止如下情况：
        /// 用一个组合事件变为完成状态之后，通过修改其下子事件的禁用与否来决定该事件是否处于开启状态，
        /// 出现这种情形后，会造成子事件不断开关，不断开启关闭，从而会出现不符合预期的情况。
        /// 所以，用此变量控制其自身是否立即结束。
        /// </summary>
        protected bool _disableWhenFinish = true;
        #endregion

        #region 继承自父类的方法声明和实现
        
        /// <summary>
        /// The owner is copied from the parent at construction time. A later change to the parent's
        /// Owner reaches this node only through the parent's setter.
        /// </summary>
        public BaseEvent(BaseEvent ownEvent)
        {
            if (ownEvent != null)
            {
                _ownEvent = ownEvent;
                _owner = ownEvent.Owner;
            }
            _isEnable = false;
            _isSatisfied = false;
            _isFinish = false;
        }

        /// <summary>
        /// Each XML child becomes an event with this node as its parent. Children for which the
        /// loader returns null are skipped, and the array is rebuilt from scratch on each call.
        /// </summary>
        public virtual BaseEvent FromXml(XmlNode xml)
        {
            List<BaseEvent> list = new List<BaseEvent>();
            //通用的事件列表加载，只需返回Condition或执行Action即可
            for (int i = 0; i < xml.ChildNodes.Count; i++)
            {
                BaseEvent baseEvent = EventSystem.LoadChildFromXml(xml.ChildNodes[i], this);
                if (baseEvent != null)
                    list.Add(baseEvent);
            }
            _children = list.ToArray();
            return this;
        }
        /// <summary>
        /// 事件的检查函数接口，当Condition发生Satisfied改变时，会调用该接口
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckSatisfied()
        {
            // A node without children is a leaf whose flag is set elsewhere, so its stored value
            // is returned unchanged.
            if (Children == null || Children.Length == 0)
                return IsSatisfied;
            bool flag = true;
            // Children are checked in order and the loop stops at the first unsatisfied one, so
            // later children are not rechecked in that call.
            for (int i = 0; i < Children.Length; i++)
            {
                if (!Children[i].CheckSatisfied())
                {
                    flag = false;
                    break;
                }
            }

            IsSatisfied = flag;
            return IsSatisfied;
        }

        /// <summary>
        /// 重置事件系统的接口，本类的关于下层结构的实现考虑到了extrainformation的问题
        /// </summary>
        public virtual void Reset()
        {
            // The backing fields are written directly, so no OnSatisfied, OnUnsatisfied or parent
            // recheck fires while resetting.
            _isFinish = false;
            _isSatisfied = false;
            //IsEnable取消时，删除listener
            IsEnable = false;
            //重置子类的值；
            if (Children != null)
            {
                // Children are reset before the final recheck, so the recomputed flag reflects
                // their fresh state.
                for (int i = 0; i < Children.Length; i++)
                {
                    Children[i].Reset();
                }
            }
            //检查值var的情况
            CheckSatisfied();
        }
        /// <summary>
        /// 清除事件系统的接口，本类的关于下层结构的实现考虑到了extrainformation的问题
        /// </summary>
        public virtual void Remove()
        {
            // Children are torn down depth first and then dropped. The parent link is also
            // cleared, so later finish changes no longer reach it.
            if (_children != null)
            {
                for (int i = 0; i < Children.Length; i++)
                {
                    Children[i].Remove();
                }
                _children = null;
            }
            _ownEvent = null;
            // Written directly, so no finish callback or parent recheck runs during removal.
            _isFinish = true;

        }
        #endregion

        
		#region 派生类可实现的接口，基类中默认的实现是对子事件相应的修改。如果要考虑父类的情况，接口中也先执行相同的代码，再执行后续修改。
        /// <summary>
        /// 将事件的Owner分配给子事件
        /// </summary>
        protected virtual void OnOwnerChanged()
        {
            // Pushes the current Owner onto each child through its setter, which acts only when
            // the value differs.
            if (Children != null)
            {
                for (int i = 0; i < Children.Length; i++)
                {
                    Children[i].Owner = Owner;
                }
            }
        }
        /// <summary>
        /// IsEnable设置为true时，会执行该接口
        /// 子事件默认的相应：用父类的IsEnable控制子事件的IsEnable
        /// </summary>
        protected virtual void OnEnable()
        {
            // Each child takes the parent's new state. Leaf conditions override this, since their
            // child array is null after loading.
            for (int i = 0; i < Children.Length; i++)
            {
                Children[i].IsEnable = IsEnable;
            }
        }
        /// <summary>
        /// IsEnable设置为false时，会执行该接口
        /// 子事件默认的相应：用父类的IsEnable控制子事件的IsEnable
        /// </summary>
        protected virtual void OnDisable()
        {
            // Mirror of OnEnable: each child is switched off together with the parent.
            for (int i = 0; i < Children.Length; i++)
            {
                Children[i].IsEnable = IsEnable;
            }
        }
        /// <summary>
        /// IsSatisfied设置为true时，会执行的接口
        /// 默认的相应：将IsFinish设置为true
        /// 可能是需要特殊处理的，则可以修改,
        /// </summary>
        protected virtual void OnSatisfied()
        {
            // An override that skips this also skips the finish change, so the parent is never
            // asked to recheck.
            IsFinish = true;
        }
        /// <summary>
        /// IsSatisfied本已设置为true，然后重新变为了false，会执行的接口
        /// 默认的相应：将IsFinish设置为false
        /// 可能是需要特殊处理的，则可以修改
        /// </summary>
        protected virtual void OnUnsatisfied()
        {
            IsFinish = false;
        }

        /// <summary>
        /// 在Condition变为IsFinish时，需要重新检查并设置自身的IsSatisfied
        /// 在Action变为IsFinish时，需要调用事件中重新检查并设置条件的方法
        /// </summary>
        protected virtual void OnFinishStateChanged()
        {
            // Example: when a leaf under an AND parent becomes satisfied, its IsFinish turns true
            // and the parent rechecks all children. Only afterwards does the leaf disable itself.
            if (_ownEvent != null)
            {
                //ownEvent一定是组合事件，所以直接调用CheckSatisfied方法
                _ownEvent.CheckSatisfied();
            }
            if (IsFinish)
            {
                //_disableWhenFinish在本类中默认为true，但是有些情况要设置为false
                if (_disableWhenFinish)
                {
                    IsEnable = false;
                }
            }    
        }


		#endregion
		
    }
}
