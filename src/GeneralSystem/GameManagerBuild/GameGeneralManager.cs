using RaldaLor.Scripts.UtilsBuild;
using System;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GameManagerBuild
{
    /// <summary>
    /// Singleton that holds the current game and gameplay states and notifies listeners when either
    /// one changes.
    /// </summary>
    public class GameGeneralManager : MonoBehaviour
    {
        public static GameGeneralManager Instance { get; set; }

        public Action<GameplayState> OnGameplayStateChange;
        public Action<GameState> OnGameStateChange;
        
        public GameplayState currentGameplayState;
        public GameState currentGameState;

        void Awake()
        {
            // The first instance to wake keeps the slot. Later ones only log an error, stay alive,
            // and are never set as Instance.
            if (Instance == null)
                Instance = this;        
            else
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }

        public void ChangeGameplayState(GameplayState state)
        {
            // Setting the state it already holds does nothing and fires no event, so listeners
            // only hear real changes.
            if (currentGameplayState == state) return;
            
            GameLog.LogMessage("GameplayState To "+ state, gameObject);
            
            // No case does any work; the switch only throws for values outside the enum, before
            // the state is stored.
            switch (state)
            {
                case GameplayState.None:
                    break;
                case GameplayState.FullGameplayTime:
                    break;
                case GameplayState.ShootStop:
                    break;
                case GameplayState.ShootRandomTime:
                    break;
                case GameplayState.ShootBeginToEnd:
                    break;
                case GameplayState.ByAlienTouch:
                    break;
                case GameplayState.BackToProgression:
                    break;
                case GameplayState.PauseGameplay:
                    break;
                case GameplayState.ResumeGameplay:
                    break;
                case GameplayState.CompleteLevel:
                    break;
                case GameplayState.Respawn:
                    break;
                case GameplayState.PlayerDead:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }


            // The state is stored before the event fires, so a listener reading
            // currentGameplayState sees the new value.
            currentGameplayState = state;
            OnGameplayStateChange?.Invoke(currentGameplayState);
        }

        public void ChangeGameState(GameState state)
        {
            // Same rule as the gameplay state: asking for the current value again is ignored.
            if (currentGameState == state) return;
            
            GameLog.LogMessage("GameState To "+ state, gameObject);
            
            switch (state)
            {
                case GameState.InMainMenu:
                    break;
                case GameState.Lobby:
                    break;
                case GameState.LobbyWorldSelector:
                    break;
                case GameState.InGameplay:
                    break;
                case GameState.Respawning:
                    break;
                case GameState.InPause:
                    break;
                case GameState.InEndGame:
                    break;
                case GameState.InCompleteLevel:
                    break;
                case GameState.InSettings:
                    break;
                case GameState.Loading:
                    break;
                case GameState.Initialization:
                    break;
                case GameState.ForceLobby:
                    break;
                case GameState.ForceGame:
                    break;
                case GameState.ForceCloseGame:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }


            // Stored before notifying, so subscribers can read the new state from the field.
            currentGameState = state;
            OnGameStateChange?.Invoke(currentGameState);
        }
    }
}
