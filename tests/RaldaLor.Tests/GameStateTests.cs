/*
 * Checks GameGeneralManager's state storage and change events: every enum value is passed through
 * ChangeGameState and ChangeGameplayState, and one event is expected per real change. An undefined
 * value must throw and leave the state unchanged.
 */
using System;
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using Xunit;

namespace RaldaLor.Tests
{
    public class GameStateTests : GameTest
    {
        /// <summary>
        /// One event fewer than enum values: one value matches the state already held and raises
        /// nothing, and the extra Cinematic call repeats the stored state.
        /// </summary>
        [Fact]
        public void StatesAreStoredAndAnnouncedOncePerRealChange()
        {
            var manager = Make<GameGeneralManager>();
            var games = new List<GameState>();
            var gameplays = new List<GameplayState>();
            manager.OnGameStateChange += games.Add;
            manager.OnGameplayStateChange += gameplays.Add;

            foreach (GameState state in Enum.GetValues(typeof(GameState)))
                manager.ChangeGameState(state);
            foreach (GameplayState state in Enum.GetValues(typeof(GameplayState)))
                manager.ChangeGameplayState(state);
            manager.ChangeGameplayState(GameplayState.Cinematic);

            Assert.Equal(Enum.GetValues(typeof(GameState)).Length - 1, games.Count);
            Assert.Equal(Enum.GetValues(typeof(GameplayState)).Length - 1, gameplays.Count);
            Assert.Equal(GameState.SystemTesting, manager.currentGameState);
            Assert.Equal(GameplayState.Cinematic, manager.currentGameplayState);
        }

        [Fact]
        public void OutOfRangeStateThrowsAndIsNotStored()
        {
            var manager = Make<GameGeneralManager>();
            // 200 is not a defined GameState; after the throw the state is still None.
            Assert.Throws<ArgumentOutOfRangeException>(() => manager.ChangeGameState((GameState)200));
            Assert.Equal(GameState.None, manager.currentGameState);
        }
    }
}
