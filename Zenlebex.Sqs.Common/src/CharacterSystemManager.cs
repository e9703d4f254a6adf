/*
 * Static lookups over one manager instance. The instance holds every character by ID and, for each
 * member, that member's player characters. Init stores the first instance passed in and ignores
 * later calls. Every static getter goes through Instance, so Init must run before any of them. The
 * player-character lookups return null until _isInit is true, but GetPlayer and GetMob do not
 * check it.
 */
using System.Collections.Generic;
using Zenlebex.Sqs.Common.Class;
using Zenlebex.Framework.SyncEntityFramework;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common
{
    public class CharacterSystemManager
    {
        #region -- Singleton --
        private static CharacterSystemManager _instance;

        public static CharacterSystemManager Instance
        {
            get { return _instance; }
        }

        public static bool IsInit
        {
            get { return Instance._isInit; }
        }

        public static void Init(CharacterSystemManager instance)
        {
            if (_instance == null)
            {
                _instance = instance;

                CommonLogger.Debug("Init" + instance.GetType().ToString());
            }
        }
        #endregion

        #region -- SystemManagerBase --
        protected bool _isInit = false;

        protected Dictionary<ulong, Character> _characterList = new Dictionary<ulong, Character>();
        /// <summary>
        /// The outer key is the member ID and the inner key is the character ID.
        /// </summary>
        protected Dictionary<ulong, Dictionary<ulong, PlayerCharacter>> _playerCharacterList = new Dictionary<ulong, Dictionary<ulong, PlayerCharacter>>();
        #endregion

        #region -- Static --
        public static Player GetPlayer(ulong playerID)
        {
            Character player = null;
            // Returns null when the ID is unknown, and also when the character stored under that
            // ID is not a Player.
            if (Instance._characterList.TryGetValue(playerID, out player))
            {
                if (player is Player)
                {
                    return (Player)player;
                }
            }
            return null;
        }

        public static Mob GetMob(ulong mobID)
        {
            Character mob = null;
            // Works like GetPlayer, but returns only a Mob.
            if (Instance._characterList.TryGetValue(mobID, out mob))
            {
                if (mob is Mob)
                {
                    return (Mob)mob;
                }
            }
            return null;
        }

        public static PlayerCharacter GetPlayerCharacter(ulong memberID, ulong charID)
        {
            if (Instance._isInit == true)
            {
                PlayerCharacter cha = null;
                Dictionary<ulong, PlayerCharacter> charList = null;
                if (Instance._playerCharacterList.TryGetValue(memberID, out charList))
                {
                    if (charList.TryGetValue(charID, out cha))
                    {
                        return cha;
                    }
                    else
                    {
                        // TryGetValue left cha null, so an unknown charID for a known member also
                        // yields null.
                        return cha;
                    }
                }
            }

            return null;
        }

        public static Dictionary<ulong, PlayerCharacter> GetPlayerCharacters(ulong memberID)
        {
            if (Instance._isInit == true)
            {
                Dictionary<ulong, PlayerCharacter> charList = null;
                if (Instance._playerCharacterList.TryGetValue(memberID, out charList))
                {
                    // Returns the stored dictionary itself, not a copy, so any change the caller
                    // makes also changes the manager's list.
                    return charList;
                }
            }
            return null;
        }
        #endregion
    }
}
