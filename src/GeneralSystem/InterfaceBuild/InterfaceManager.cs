/*
 * Shows the boss and result screens in response to GameGeneralManager's state events, which it
 * listens to only while enabled. Among the gameplay states, LevelStart shows bossScreen, while
 * Victory and Defeat play their screen's feel effect and hide bossScreen; the other listed states
 * change nothing. Every listed GameState is ignored, and an unlisted value in either handler
 * throws. SetVictory shows bossVictoryScreen directly, outside the event flow.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class InterfaceManager : MonoBehaviour
    {

        /// <summary>
        /// A public static field rather than a property, so it can be passed by ref to
        /// SingletonChecker in Awake.
        /// </summary>
        public static InterfaceManager Instance;
        
        public InteractionFeelMinimal defeatScreen;
        public InteractionFeelMinimal victoryScreen;
        
        public GameObject bossScreen;

        public GameObject bossVictoryScreen;

        /// <summary>
        /// Called directly by other code; nothing in this class hides bossVictoryScreen again.
        /// </summary>
        public void SetVictory()
        {
            bossVictoryScreen.SetActive(true);
        }
        
        /// <summary>
        /// Assigns itself first and then hands the field to SingletonChecker.CheckSingleton, which
        /// receives it by reference and so can replace it.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            
            SingletonChecker.CheckSingleton(ref Instance);
        }
        
        /// <summary>
        /// GameGeneralManager.Instance must exist when this object is enabled; OnDisable removes
        /// the same two handlers.
        /// </summary>
        private void OnEnable()
        {
            GameGeneralManager.Instance.OnGameStateChange += ChangeGame;
            GameGeneralManager.Instance.OnGameplayStateChange += ChangeGameplayState;
        }
        
        private void OnDisable()
        {
            GameGeneralManager.Instance.OnGameStateChange -= ChangeGame;
            GameGeneralManager.Instance.OnGameplayStateChange -= ChangeGameplayState;
        }

        /// <summary>
        /// Victory and Defeat both call ExecuteFeeling(true) on their own screen and hide
        /// bossScreen, so the boss view closes whichever way the level ends.
        /// </summary>
        private void ChangeGameplayState(GameplayState state)
        {
            switch (state)
            {
                case GameplayState.None:
                    break;
                case GameplayState.Playing:
                    break;
                case GameplayState.Paused:
                    break;
                case GameplayState.SpecialEvent:
                    break;
                case GameplayState.BossPreparation:
                    break;
                case GameplayState.LevelStart:
                    bossScreen.SetActive(true);
                    break;
                case GameplayState.LevelTransition:
                    break;
                case GameplayState.Countdown:
                    break;
                case GameplayState.Tutorial:
                    break;
                case GameplayState.Overtime:
                    break;
                case GameplayState.Cinematic:
                    break;
                case GameplayState.Victory:
                    victoryScreen.ExecuteFeeling(true);
                    bossScreen.SetActive(false);
                    break;
                case GameplayState.Defeat:
                    defeatScreen.ExecuteFeeling(true);
                    bossScreen.SetActive(false);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        /// <summary>
        /// Every GameState case is empty, so the switch only checks that the value is a listed one
        /// and throws ArgumentOutOfRangeException otherwise.
        /// </summary>
        private void ChangeGame(GameState state)
        {
            switch (state)
            {
                case GameState.None:
                    break;
                case GameState.MainMenu:
                    break;
                case GameState.Options:
                    break;
                case GameState.LevelSelection:
                    break;
                case GameState.Loading:
                    break;
                case GameState.InGame:
                    break;
                case GameState.GlobalPause:
                    break;
                case GameState.GameOver:
                    break;
                case GameState.ResultsScreen:
                    break;
                case GameState.Saving:
                    break;
                case GameState.LoadingSave:
                    break;
                case GameState.Multiplayer:
                    break;
                case GameState.ExitingGame:
                    break;
                case GameState.SpectatorMode:
                    break;
                case GameState.UnlockingContent:
                    break;
                case GameState.UpdatingResources:
                    break;
                case GameState.SystemTesting:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }
    }
}
