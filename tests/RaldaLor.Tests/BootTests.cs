/*
 * Builds the boot scene and runs 1.5 simulated seconds. It then checks that GameManagerShip
 * reported Initialization and then Lobby, in that order and nothing else, that the lobby panel is
 * active, and that InitializationGame has marked its first start.
 */
using System.Collections.Generic;
using RaldaLor.Host;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild;
using UnityEngine;
using Xunit;

namespace RaldaLor.Tests
{
    public class BootTests : GameTest
    {
        [Fact]
        public void BootReachesTheLobbyThroughGameManagerShip()
        {
            var boot = BootScene.Build();
            var states = new List<GameManagerStateGeneral>();
            boot.GameManagerShip.OnStateGeneral += states.Add;

            EngineLoop.Run(1.5f);

            Assert.Equal(new[] { GameManagerStateGeneral.Initialization, GameManagerStateGeneral.Lobby }, states);
            Assert.True(boot.LobbyPanel.activeSelf);
            Assert.True(InitializationGame.Instance.gameFirstIni);
        }
    }
}
