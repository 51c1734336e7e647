/*
 * Singleton that keeps two independent values, the overall game state and the gameplay state, and
 * announces their changes. Each Change method ignores a request for the state it already holds,
 * logs the new state, checks it through a switch, stores it and then raises the matching event.
 */
using RaldaLor.Scripts.UtilsBuild;
using System;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GameManagerBuild
{
    public class GameGeneralManager : MonoBehaviour
    {
        /// <summary>
        /// The first instance to run Awake keeps this slot. Later duplicates only log an error;
        /// they stay alive but are never reachable through Instance.
        /// </summary>
        public static GameGeneralManager Instance { get; set; }

        /// <summary>
        /// Raised after the new value is stored, and only when the value actually changed.
        /// </summary>
        public Action<GameplayState> OnGameplayStateChange;
        public Action<GameState> OnGameStateChange;
        
        public GameplayState currentGameplayState;
        public GameState currentGameState;

        void Awake()
        {
            if (Instance == null)
                Instance = this;        
            else
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }

        public void ChangeGameplayState(GameplayState state)
        {
            // Because of this early return, listeners are never told about a repeated state.
            if (currentGameplayState == state) return;
            
            GameLog.LogMessage("GameplayState To "+ state, gameObject);
            
            // No case does any work; every declared GameplayState has a label, so the switch only
            // throws for values outside the enum, before the state is stored.
            switch (state)
            {
                case GameplayState.None:
                    break;
                case GameplayState.LevelStart:
                    break;
                case GameplayState.Playing:
                    break;
                case GameplayState.Paused:
                    break;
                case GameplayState.Victory:
                    break;
                case GameplayState.Defeat:
                    break;
                case GameplayState.SpecialEvent:
                    break;
                case GameplayState.BossPreparation:
                    break;
                case GameplayState.LevelTransition:
                    break;
                case GameplayState.Countdown:
                    break;
                case GameplayState.Tutorial:
                    break;
                case GameplayState.Overtime:
                case GameplayState.Cinematic:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }


            // The value is stored only after the switch, so a rejected value leaves the previous
            // state in place.
            currentGameplayState = state;
            OnGameplayStateChange?.Invoke(currentGameplayState);
        }

        public void ChangeGameState(GameState state)
        {
            // Same rule as for gameplay: asking for the current game state does nothing, and
            // nothing is logged or raised.
            if (currentGameState == state) return;
            
            GameLog.LogMessage("GameState To "+ state, gameObject);
            
            // As in ChangeGameplayState, no label does any work here; only an undeclared value
            // reaches default.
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
                case GameState.Loading:
                    break;
                case GameState.LoadingSave:
                    break;
                case GameState.Multiplayer:
                    break;
                case GameState.ExitingGame:
                    break;
                case GameState.SpectatorMode:
                case GameState.UnlockingContent:
                case GameState.UpdatingResources:
                case GameState.SystemTesting:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }


            // Store first, then notify, so listeners that read currentGameState see the new value.
            currentGameState = state;
            OnGameStateChange?.Invoke(currentGameState);
        }
    }
}
