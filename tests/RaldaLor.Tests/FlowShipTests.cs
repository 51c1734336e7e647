/*
 * Checks GameManagerShip's actions against the panel objects that FlowKit.Ship wires for each
 * action. Tests call actions in sequence, then assert which panels are active and which gameplay
 * and general states are held or broadcast. The panels map is keyed by action name, such as start,
 * pause, resume, restart, lobby, lobbyWorld and close. Scene tests register builders so lobby and
 * level loads create known roots.
 */
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.GeneralSystem.MilestoneBuild;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow;
using RaldaLor.Scripts.GeneralSystem.SceneBuild;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Gameplay = RaldaLor.Scripts.GeneralSystem.GameManagerBuild.GameManagerStateGameplay;
using General = RaldaLor.Scripts.GeneralSystem.GameManagerBuild.GameManagerStateGeneral;

namespace RaldaLor.Tests
{
    /// <summary>GameManagerShip: each action swaps the shown feel component and broadcasts the state pair.</summary>
    public class FlowShipTests : GameTest
    {
        /// <summary>
        /// The handlers are subscribed before the first step, so the initial None/Initialization
        /// pair is recorded as well. Each list then holds that pair plus one entry each for Start,
        /// Pause and Resume, all paired with general Gameplay. Each action hides the previous panel
        /// as it shows its own.
        /// </summary>
        [Fact]
        public void StartPauseResumeSwapThePanelsAndBroadcastEachState()
        {
            var ship = FlowKit.Ship(out var panels);
            var gameplay = new List<Gameplay>();
            var general = new List<General>();
            // Method groups: every broadcast value is appended in order.
            ship.OnStateGameplay += gameplay.Add;
            ship.OnStateGeneral += general.Add;
            EngineLoop.Step(0.1f);

            ship.StartGame();
            Assert.True(panels["start"].activeSelf);
            ship.PauseGame();
            Assert.False(panels["start"].activeSelf);
            Assert.True(panels["pause"].activeSelf);
            ship.ResumeGame();

            Assert.False(panels["pause"].activeSelf);
            Assert.True(panels["resume"].activeSelf);
            Assert.Equal(new[] { Gameplay.None, Gameplay.Start, Gameplay.Pause, Gameplay.Resume }, gameplay);
            Assert.Equal(new[] { General.Initialization, General.Gameplay, General.Gameplay, General.Gameplay }, general);
        }

        /// <summary>
        /// Resume straight after Start is refused: gameplay stays Start and the start panel stays
        /// up. Going through SettingsGame first leaves gameplay None, and then Resume is accepted.
        /// </summary>
        [Theory]
        [InlineData(false, false)] // straight after Start: refused
        [InlineData(true, true)] // after the settings screen (gameplay None): allowed
        public void ResumeIsRefusedWhileTheLevelIsRunning(bool viaSettings, bool resumed)
        {
            var ship = FlowKit.Ship(out var panels);
            EngineLoop.Step(0.1f);
            ship.StartGame();
            // Only the settings case passes through SettingsGame.
            if (viaSettings) ship.SettingsGame();

            ship.ResumeGame();

            Assert.Equal(resumed ? Gameplay.Resume : Gameplay.Start, ship.stateGameplayGame);
            Assert.Equal(resumed, panels["resume"].activeSelf);
            Assert.Equal(!resumed, panels["start"].activeSelf);
        }

        /// <summary>
        /// Resume after Restart is refused: gameplay stays Restart and the restart panel stays up.
        /// Restart has already hidden the pause panel. The next StartGame clears the restart panel,
        /// and LoadingGame clears the lobbyWorld panel.
        /// </summary>
        [Fact]
        public void RestartAndWorldSelectorPanelsStayOnlyUntilTheNextAction()
        {
            var ship = FlowKit.Ship(out var panels);
            EngineLoop.Step(0.1f);
            ship.StartGame();
            ship.PauseGame();

            // The true argument here matches the interface's confirmation-dialog path in
            // InterfaceTests; on the ship it switches straight to Restart.
            ship.RestartGame(true);
            ship.ResumeGame();

            Assert.Equal(Gameplay.Restart, ship.stateGameplayGame);
            Assert.Equal(General.Gameplay, ship.stateGeneralGame);
            Assert.True(panels["restart"].activeSelf);
            Assert.False(panels["pause"].activeSelf);
            Assert.False(panels["resume"].activeSelf);

            ship.StartGame();
            Assert.False(panels["restart"].activeSelf);
            ship.LobbyWorldGame();
            Assert.True(panels["lobbyWorld"].activeSelf);
            ship.LoadingGame();
            Assert.False(panels["lobbyWorld"].activeSelf);
        }

        /// <summary>
        /// The first flag shows or hides the close panel. The second flag set to true makes
        /// Application.HasQuit true, and with false nothing quits.
        /// </summary>
        [Fact]
        public void CloseDialogOpensAndCancelsAndQuitsOnConfirm()
        {
            var ship = FlowKit.Ship(out var panels);
            EngineLoop.Step(0.1f);

            ship.CloseGame(true, false);
            Assert.True(panels["close"].activeSelf);
            ship.CloseGame(false, false);
            Assert.False(panels["close"].activeSelf);
            Assert.False(Application.HasQuit);

            ship.CloseGame(true, true);
            Assert.True(Application.HasQuit);
        }

        /// <summary>
        /// The first LobbyGame, with no level set, only shows the lobby panel and loads no scene.
        /// After a level is loaded and named in ship.level, LobbyGame does five things: it loads
        /// LobbyScene with its single builder root, unloads Level 1, clears level, moves the
        /// general state to Lobby, and swaps the start panel for the lobby panel.
        /// </summary>
        [Fact]
        public void ReturningToTheLobbyLoadsItAndUnloadsThePlayedLevel()
        {
            SceneManager.RegisterSceneBuilder("LobbyScene", () => new GameObject("LobbyIsland"));
            SceneManager.RegisterSceneBuilder("Level 1", () => new GameObject("LevelReef"));
            var ship = FlowKit.Ship(out var panels);
            EngineLoop.Step(0.1f);

            ship.LobbyGame(); // the boot entry only shows the lobby
            EngineLoop.Step(0.1f);
            Assert.False(SceneManager.GetSceneByName("LobbyScene").IsValid());
            Assert.True(panels["lobby"].activeSelf);

            SceneManager.LoadScene("Level 1", LoadSceneMode.Additive);
            EngineLoop.Step(0.1f);
            // level holds the scene name that LobbyGame unloads; it is null again afterwards.
            ship.level = "Level 1";
            ship.StartGame();
            ship.LobbyGame();
            EngineLoop.Step(0.1f);

            Scene lobby = SceneManager.GetSceneByName("LobbyScene");
            Assert.True(lobby.isLoaded);
            Assert.Equal("LobbyIsland", Assert.Single(lobby.GetRootGameObjects()).name);
            Assert.False(SceneManager.GetSceneByName("Level 1").IsValid());
            Assert.Null(ship.level);
            Assert.Equal(General.Lobby, ship.stateGeneralGame);
            Assert.True(panels["lobby"].activeSelf);
            Assert.False(panels["start"].activeSelf);
        }

        /// <summary>
        /// Running 1.2 s passes the boot second. Without the tutorial the ship enters the lobby and
        /// shows rewards. With useTutorial it stays in Initialization with rewards hidden. The
        /// later pause reaches the coin and level listeners only without the tutorial: one coin
        /// update, and the level clock stops. With the tutorial the clock keeps rising.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AfterTheBootSecondTheLobbyIsEnteredUnlessTheTutorialRuns(bool useTutorial)
        {
            var ship = FlowKit.Ship(out _);
            // useTutorial is set before the manager starts, so it counts at the boot second.
            Make<SceneActionsManager>(s => s.useTutorial = useTutorial);
            var rewards = Inactive("Rewards");
            Make<InterfaceManagerBk>(ui =>
            {
                foreach (string field in new[] { "startGameComponents", "pauseGameComponents", "lobbyGameComponents", "feelWithArrived", "feelWithComplete" })
                    Set(ui, field, FlowKit.Feel(field, out _));
                ui.rewardsWindows = rewards;
            });
            var coins = Make<DataFlowInterface>();
            var level = Make<LevelSystemManager>();
            int coinUpdates = 0;
            coins.OnProtoCoinsUpdate += _ => coinUpdates++;

            EngineLoop.Run(1.2f);
            level.StartTravel();
            ship.PauseGame();
            // The clock at the pause, compared after 0.5 s to see whether the pause stopped it.
            float clock = level.secondsTime;
            EngineLoop.Run(0.5f);

            Assert.Equal(useTutorial ? General.Initialization : General.Lobby, ship.stateGeneralGame);
            Assert.Equal(!useTutorial, rewards.activeSelf);
            // The gameplay listeners are added only after the lobby entry: they hear the pause.
            Assert.Equal(useTutorial ? 0 : 1, coinUpdates);
            Assert.Equal(useTutorial, level.secondsTime > clock);
        }
    }
}
