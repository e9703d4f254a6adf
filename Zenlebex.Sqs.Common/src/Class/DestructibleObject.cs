/*
 * An actor that carries a gold value and takes no damage: any hit while it is alive raises its
 * death at once.
 */
using UnityEngine;
using Zenlebex.Sqs.Common;
namespace Zenlebex.Sqs.Common.Class {
	public class DestructibleObject:Actor{
		
		private uint _id;
		public uint ID {
			get {
				return _id;
			}
		}
		
		private ulong _gold;
		public ulong Gold{
			get{
				return _gold;
			}
			private set{
				_gold=value;
			}
		}

        public DestructibleObject(uint attributeID, ulong gold) : base()
        {
        	this._id =_guids.NewGuid ();
			Scale = 1.0f;
			CollisionType = 1; 
			AttributeID=attributeID;
			_gold=gold;
        }

        public override void OnHit(BulletCommon bullet)
        {
			if(IsDead)
				return;
			this.OnDeath(this, bullet);
            base.OnHit(bullet);
        }
	}
}
