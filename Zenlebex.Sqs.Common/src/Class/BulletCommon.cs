using Zenlebex.Framework.Logging;
using Zenlebex.Sqs.Common.AttributeDatas;

namespace Zenlebex.Sqs.Common.Class
{
    /// <summary>
    /// A bullet in flight: who fired it, for which skill, and its row of the bullet table. The
    /// character it hits reads these in OnHit and stores the HP change in RealEffectValue.
    /// </summary>
    public class BulletCommon : Actor
    {
        /// <summary>
        /// What a bullet is made from; Actor.SpawnBullet hands it to the host, which builds the
        /// bullet from it.
        /// </summary>
        public class SpawnParams
        {
            private Actor _spawner;
            public Actor Spawner
            {
                get { return _spawner; }
            }

            private int _skillID;
            public int SkillID
            {
                get { return _skillID; }
            }

            private int _bulletID;
            public int BulletID
            {
                get { return _bulletID; }
            }

            public SpawnParams(Actor spawner, int skillID, int bulletID)
            {
                _spawner = spawner;
                _skillID = skillID;
                _bulletID = bulletID;
            }
        }

        private Actor _spawner;
        /// <summary>
        /// The actor that fired the bullet, or null.
        /// </summary>
        public Actor Spawner
        {
            get { return _spawner; }
        }

        private int _skillID;
        public int SkillID
        {
            get { return _skillID; }
        }

        private BulletAttributeData _bulletAttributes;
        public BulletAttributeData BulletAttributes
        {
            get { return _bulletAttributes; }
        }

        private int _realEffectValue;
        /// <summary>
        /// HP change the last hit made, negative for damage.
        /// </summary>
        public int RealEffectValue
        {
            get { return _realEffectValue; }
            set { _realEffectValue = value; }
        }

        /// <summary>
        /// An unknown bullet ID is logged and leaves BulletAttributes null.
        /// </summary>
        public BulletCommon(SpawnParams spawnParams) : base()
        {
            _spawner = spawnParams.Spawner;
            _skillID = spawnParams.SkillID;
            if (!BulletAttributeData.Data.TryGetValue(spawnParams.BulletID, out _bulletAttributes))
            {
                CommonLogger.Error("BulletAttributeData have no key. ID: " + spawnParams.BulletID);
            }
        }
    }
}
