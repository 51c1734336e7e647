/*
 * Covers the level countdown, rule reset, pause and start actions, state-driven lobby reactions,
 * cinematic steps, scene changes after cutscenes, credits scrolling and cinematic moves. Each test
 * builds the component under test with Make, setting its fields before it runs, then advances
 * simulated time with EngineLoop. It then reads back what changed: label text, activeSelf,
 * Time.timeScale, the active scene, PlayerPrefs or a transform. Several tests switch a component
 * off part way through to check that its timers, tweens and time changes stop and are undone.
 */
using System.Collections.Generic;
using DG.Tweening;
using RaldaLor.Scripts.GameplaySystem.BossDesignBuild;
using RaldaLor.Scripts.GeneralSystem.CameraBuild.CameraZone.CameraLobby;
using RaldaLor.Scripts.GeneralSystem.CinematicBuild;
using RaldaLor.Scripts.GeneralSystem.CreditsBuild;
using RaldaLor.Scripts.GeneralSystem.CutSceneBuild;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild;
using RaldaLor.Scripts.GeneralSystem.LobbyBuild;
using RaldaLor.Scripts.GeneralSystem.MilestoneBuild;
using RaldaLor.Scripts.GeneralSystem.RuleSystemBuild;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using EnabledCinematic = RaldaLor.Levels.CutScenes.Scripts.EnabledCinematic;
using MoveCinematic = RaldaLor.Levels.CutScenes.Scripts.MoveCinematic;

namespace RaldaLor.Tests
{
    /// <summary>The level clock and countdown, rules, pause/start actions, lobby reactions, cinematics and credits.</summary>
    public class FlowLevelTests : GameTest
    {
        /// <summary>
        /// The 90 s countdown moves in whole seconds. After 3.5 s, three full seconds have passed,
        /// and 90 - 3 = 87 is shown as 01:27. secondsTime keeps the fractional elapsed time.
        /// </summary>
        [Fact]
        public void TimedPartyCountsDownWholeSecondsOnTheLevelText()
        {
            var level = Make<LevelSystemManager>();
            var text = Make<TextMeshProUGUI>();
            level.SetPartyByTime(text, 90);
            level.StartTravel();
            float clock = level.secondsTime;

            EngineLoop.Run(3.5f);

            Assert.Equal("01:27", text.text);
            Assert.InRange(level.secondsTime - clock, 3.4f, 3.6f);
        }

        /// <summary>
        /// Both states freeze the clock and the label at 01:29, since one whole second has gone
        /// after 1.5 s. After Resume and 2.2 s more, Pause carries the countdown on: 1.5 + 2.2 =
        /// 3.7 s gives 01:27. End leaves the label at 01:29 even though the clock runs again.
        /// </summary>
        [Theory]
        [InlineData(GameManagerStateGameplay.Pause, "01:27")] // Resume carries the countdown on
        [InlineData(GameManagerStateGameplay.End, "01:29")] // the countdown is over for good
        public void PauseHoldsTheCountdownWhileEndStopsIt(GameManagerStateGameplay stop, string shown)
        {
            var level = Make<LevelSystemManager>();
            var text = Make<TextMeshProUGUI>();
            level.SetPartyByTime(text, 90);
            level.StartTravel();
            EngineLoop.Run(1.5f);

            level.ChangeState(stop);
            float clock = level.secondsTime;
            EngineLoop.Run(2f);
            // Exact equality: no time may be added while stopped.
            Assert.Equal(clock, level.secondsTime);
            Assert.Equal("01:29", text.text);

            level.ChangeState(GameManagerStateGameplay.Resume);
            EngineLoop.Run(2.2f);
            Assert.Equal(shown, text.text);
            Assert.True(level.secondsTime > clock + 2f);
        }

        /// <summary>
        /// The settings asset still carries a completed flag, and creating the manager is expected
        /// to clear it.
        /// </summary>
        [Fact]
        public void RuleManagerClearsCompletedRulesOfAnEarlierLevel()
        {
            var rule = ScriptableObject.CreateInstance<RuleComponentSettings>();
            rule.isRuleComplete = true;

            Make<RuleManager>(m => m.ruleComponents = new List<RuleComponentSettings> { rule });

            Assert.False(rule.isRuleComplete);
        }

        /// <summary>
        /// Enabling the pause manager stops time and shows its panel; disabling undoes both.
        /// </summary>
        [Fact]
        public void PauseManagerFreezesTimeAndShowsItsPanelUntilDisabled()
        {
            var panel = FlowKit.Feel("pause", out GameObject pausePanel);
            var pause = Make<PauseManager>(p => p.interactionFeelComponent = panel);

            Assert.Equal(0f, Time.timeScale);
            Assert.True(pausePanel.activeSelf);

            pause.gameObject.SetActive(false);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(pausePanel.activeSelf);
        }

        /// <summary>
        /// Enabling the action starts the player, switches off the lobby camera object and shows
        /// the start panel.
        /// </summary>
        [Fact]
        public void StartGameActionStartsThePlayerAndLeavesTheLobbyCameraOnlyOnce()
        {
            var player = Make<GeneralManagerPlayer>();
            var lobbyCamera = new GameObject("LobbyCamera");
            Make<CameraLobby>(c => c.cameraStartGame = lobbyCamera.transform);
            var feel = FlowKit.Feel("start", out GameObject startPanel);
            var action = Make<StartGameAction>(a => a.interactionFeelComponent = feel);

            Assert.True(player.gameIsStart);
            Assert.False(lobbyCamera.activeSelf);
            Assert.True(startPanel.activeSelf);

            // An off-on cycle must not run the start again, so the panel stays as it was.
            action.gameObject.SetActive(false);
            action.gameObject.SetActive(true);
            Assert.True(startPanel.activeSelf);
        }

        /// <summary>
        /// Each case sets both a gameplay state and a game state to watch, so only typeActionGame
        /// decides which one counts. Moving to other states (Defeat, InGame) must leave the banner
        /// hidden. The ChangeStateGame object then pushes the watched state, and the banner
        /// appears.
        /// </summary>
        [Theory]
        [InlineData(TypeActionGame.Gameplay)]
        [InlineData(TypeActionGame.Game)]
        public void LobbyReactionRunsOnlyOnItsConfiguredState(TypeActionGame watched)
        {
            var manager = Make<GameGeneralManager>();
            var banner = Inactive("Banner");
            var minimal = FeelMinimal(banner);
            Make<ActionGameplayComponent>(a =>
            {
                a.typeActionGame = watched;
                Set(a, "gameplayState", GameplayState.Victory);
                Set(a, "gameState", GameState.GameOver);
                Set(a, "interactionFeelMinimal", minimal);
            });

            manager.ChangeGameplayState(GameplayState.Defeat);
            manager.ChangeGameState(GameState.InGame);
            Assert.False(banner.activeSelf);

            // A ChangeStateGame object pushes the watched state when it is enabled.
            Make<ChangeStateGame>(c =>
            {
                Set(c, "typeChangeState", watched == TypeActionGame.Game ? TypeChangeState.Game : TypeChangeState.Gameplay);
                Set(c, "gameplayState", GameplayState.Victory);
                Set(c, "gameState", GameState.GameOver);
            });
            Assert.True(banner.activeSelf);
        }

        /// <summary>
        /// The first step fires between 0.9 s and 1.2 s, showing its object and hiding Intro. The
        /// step marked skip never fires, although its 0.5 s timer has passed. Disabling the manager
        /// switches the shown object back off.
        /// </summary>
        [Fact]
        public void CinematicStepsRunOnTheirOwnTimersAndAllStopOnDisable()
        {
            var first = Inactive("First");
            var skipped = Inactive("Skipped");
            var intro = new GameObject("Intro");
            var cinematic = Make<SequenceCinematicManager>(m => m.component = new[]
            {
                SwitchStep(1f, first, intro),
                SwitchStep(0.5f, skipped, skip: true)
            });

            EngineLoop.Run(0.9f);
            Assert.False(first.activeSelf);
            EngineLoop.Run(0.3f);
            Assert.True(first.activeSelf);
            Assert.False(intro.activeSelf);
            Assert.False(skipped.activeSelf);

            cinematic.gameObject.SetActive(false);
            Assert.False(first.activeSelf);
        }

        /// <summary>
        /// The registered builder supplies the next scene's content. After a 2 s timer the cutscene
        /// loads that scene in place of the current one: the new scene holds only its own root. The
        /// first part's component is destroyed, which Unity's overloaded == reports as null.
        /// </summary>
        [Fact]
        public void TimedCutsceneLoadsTheNextPartAlone()
        {
            SceneManager.RegisterSceneBuilder("Part 2 - cutscene", () => new GameObject("Part2Stage"));
            var part1 = Make<SeqTemp>(s => s.time = 2f);

            EngineLoop.Run(1.9f);
            Assert.Equal("Untitled", SceneManager.GetActiveScene().name);
            EngineLoop.Run(0.3f);

            Assert.Equal("Part 2 - cutscene", SceneManager.GetActiveScene().name);
            Assert.Equal("Part2Stage", Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects()).name);
            Assert.True(part1 == null);
        }

        /// <summary>
        /// One frame after the end-of-cinematic actions start, hasCinematic is saved as 1 and the
        /// BootUp scene is active.
        /// </summary>
        [Fact]
        public void EndOfCinematicIsRememberedAndBootsTheGameAgain()
        {
            SceneManager.RegisterSceneBuilder("BootUp", () => new GameObject("BootManagers"));

            Make<EndCinematicActions>();
            EngineLoop.Step(0.1f);

            Assert.Equal(1, PlayerPrefs.GetInt("hasCinematic", 0));
            Assert.Equal("BootUp", SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// At 1000 units per second, the text stays at 0 before the 2 s delay ends. The end at 2800
        /// is reached 2.8 s later, near 4.8 s, and holds for 10 s. The reset comes near 14.8 s, so
        /// by 15.4 s the scroll has restarted and moved about 600.
        /// </summary>
        [Fact]
        public void CreditsScrollAfterTheDelayStopAtTheEndAndRestartTenSecondsLater()
        {
            var text = (RectTransform)new GameObject("Credits", typeof(RectTransform)).transform;
            var credits = Make<CreditsScroll>(c =>
            {
                c.creditsText = text;
                c.scrollSpeed = 1000f;
            });

            EngineLoop.Run(1.9f);
            Assert.Equal(0f, text.anchoredPosition.y);
            EngineLoop.Run(3.5f); // scrolling from 2 s, the end (2800) is reached near 4.8 s
            float end = text.anchoredPosition.y;
            Assert.True(end >= 2800f);
            EngineLoop.Run(9f);
            Assert.Equal(end, text.anchoredPosition.y);

            EngineLoop.Run(1f); // the reset comes 10 s after the end and the scroll starts again from 0
            Assert.InRange(text.anchoredPosition.y, 1f, 1000f);

            Time.timeScale = 0f; // opened again while the game is paused: the delay runs in unscaled time too
            credits.gameObject.SetActive(false);
            credits.gameObject.SetActive(true);
            // 2.1 s of unscaled time covers the 2 s delay, leaving about 0.1 s of scrolling,
            // roughly 100 units.
            EngineLoop.Run(2.1f);
            Assert.InRange(text.anchoredPosition.y, 1f, 1000f);
        }

        /// <summary>
        /// The ship starts at (10, 0, 0) and heads to (0, 0, 10), so it travels along (-1, 0, 1).
        /// Halfway through the 1 s linear move, its forward must lie along that direction.
        /// </summary>
        [Fact]
        public void CutSceneMoveFacesItsTargetAndBothCutSceneStepsStopWhenDisabled()
        {
            var target = new GameObject("Target").transform;
            target.position = new Vector3(0f, 0f, 10f);
            var ship = new GameObject("Ship").transform;
            ship.position = new Vector3(10f, 0f, 0f);
            var move = Make<MoveCinematic>(m =>
            {
                m.useCustomTransform = true;
                m.customTransform = ship;
                m.positionToGo = target;
                m.timeDuration = 1f;
                m.typeEase = Ease.Linear;
            });

            EngineLoop.Run(0.5f);
            Assert.True(Vector3.Dot(ship.forward, new Vector3(-1f, 0f, 1f).normalized) > 0.999f);
            move.enabled = false; // mid-move: the ship goes back to its own start and stays there
            Assert.Equal(new Vector3(10f, 0f, 0f), ship.position);
            EngineLoop.Run(1f);
            Assert.Equal(new Vector3(10f, 0f, 0f), ship.position);

            // With a 0.5 s delay on each, both the move and the EnabledCinematic are switched off
            // before their delays end. In the following second, nothing may move the ship or leave
            // Hidden active.
            move.useDelay = true;
            move.timeToStart = 0.5f;
            var hidden = new GameObject("Hidden");
            var show = Make<EnabledCinematic>(c =>
            {
                c.useDelay = true;
                c.timeToEnable = 0.5f;
                c.objectToInteract = hidden;
            });
            move.enabled = true;
            move.enabled = false;
            show.enabled = false; // both before their delay
            EngineLoop.Run(1f);
            Assert.Equal(new Vector3(10f, 0f, 0f), ship.position);
            Assert.False(hidden.activeSelf);
        }
    }
}
