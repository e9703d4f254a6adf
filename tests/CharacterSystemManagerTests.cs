/*
 * Tests CharacterSystemManager's static lookups through a subclass that seeds the protected
 * character stores directly and sets the protected initialised flag by hand. The test installs the
 * subclass as the instance and looks characters up by id, by type and by owner. It then clears the
 * flag to show that owned-character lookups depend on it while player lookups do not.
 */
using System.Collections.Generic;
using Xunit;
using Zenlebex.Sqs.Common;
using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Tests
{
    public class CharacterSystemManagerTests
    {
        /// <summary>
        /// Reaches the manager's protected stores, so the test needs no real loading to fill them.
        /// </summary>
        private class GameCharacters : CharacterSystemManager
        {
            public readonly Player Player = new Player();
            public readonly Mob Mob = new Mob();
            public readonly PlayerCharacter Owned = new PlayerCharacter();

            public GameCharacters()
            {
                // The player and the mob go into the same list under ids 1 and 2, which is what
                // lets the cross-type lookups below return null.
                _characterList.Add(1, Player);
                _characterList.Add(2, Mob);
                // Owned characters are keyed first by owner id, 10, and then by character id, 100.
                _playerCharacterList.Add(10, new Dictionary<ulong, PlayerCharacter> { { 100, Owned } });
            }

            /// <summary>
            /// The real initialisation is never run here, so the flag is flipped directly.
            /// </summary>
            public void SetInit(bool value)
            {
                _isInit = value;
            }
        }

        [Fact]
        public void TheRegisteredManagerAnswersPlayersMobsAndOwnedCharacters()
        {
            // Init runs twice, but the test checks only the type of Instance, so later asserts use
            // whichever of the two instances the manager kept.
            CharacterSystemManager.Init(new GameCharacters());
            CharacterSystemManager.Init(new GameCharacters());
            var game = Assert.IsType<GameCharacters>(CharacterSystemManager.Instance);
            // The seeded lookups are checked only after the flag is set to true.
            game.SetInit(true);

            Assert.True(CharacterSystemManager.IsInit);
            Assert.Same(game.Player, CharacterSystemManager.GetPlayer(1));
            Assert.Same(game.Mob, CharacterSystemManager.GetMob(2));
            Assert.Same(game.Owned, CharacterSystemManager.GetPlayerCharacter(10, 100));
            Assert.Same(game.Owned, CharacterSystemManager.GetPlayerCharacters(10)[100]);

            // Players and mobs share one id space and are told apart by type.
            Assert.Null(CharacterSystemManager.GetPlayer(2));
            Assert.Null(CharacterSystemManager.GetMob(1));
            // An id with no entry gives null rather than throwing.
            Assert.Null(CharacterSystemManager.GetPlayer(3));
            Assert.Null(CharacterSystemManager.GetPlayerCharacter(10, 101));
            // The character id exists, but under owner 10, so owner 11 finds nothing.
            Assert.Null(CharacterSystemManager.GetPlayerCharacter(11, 100));
            Assert.Null(CharacterSystemManager.GetPlayerCharacters(11));

            // Owned characters are answered only once the manager is initialised.
            game.SetInit(false);
            Assert.Null(CharacterSystemManager.GetPlayerCharacter(10, 100));
            Assert.Null(CharacterSystemManager.GetPlayerCharacters(10));
            // Clearing the flag leaves player lookups working, because they read the shared list
            // and not the owned-character store.
            Assert.Same(game.Player, CharacterSystemManager.GetPlayer(1));
        }
    }
}
