/*
 * Reacts to game and gameplay state changes raised by GameGeneralManager. It subscribes while
 * enabled and unsubscribes when disabled, so GameGeneralManager.Instance must already exist
 * whenever this component is enabled or disabled. At level start it activates two groups of
 * objects and sets fixed movement values on the player. Victory and defeat each play their
 * feedback, and every other listed state is ignored.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace Temp
{
    public class PlayerManagerActions : MonoBehaviour
    {
        public static PlayerManagerActions Instance;

        [SerializeField] private GameObject[] feelLevelStartYes;

        [SerializeField] private GameObject[] feelLevelStartNo;

        [SerializeField] InteractionFeelLite feelDefeat;

        [SerializeField] InteractionFeelLite feelVictory;

        public UnderwaterPhysicsMovement player;

        private void Awake()
        {
            Instance = this;

            SingletonChecker.CheckSingleton(ref Instance);
        }

        private void OnEnable()
        {
            GameGeneralManager.Instance.OnGameplayStateChange += GameplayChange;
            GameGeneralManager.Instance.OnGameStateChange += GameChange;
        }

        private void OnDisable()
        {
            GameGeneralManager.Instance.OnGameplayStateChange -= GameplayChange;
            GameGeneralManager.Instance.OnGameStateChange -= GameChange;
        }

        private void GameChange(GameState state)
        {
            switch (state)
            {
                case GameState.None:
                case GameState.MainMenu:
                case GameState.Options:
                case GameState.LevelSelection:
                case GameState.Loading:
                case GameState.InGame:
                case GameState.GlobalPause:
                case GameState.GameOver:
                case GameState.ResultsScreen:
                case GameState.Saving:
                case GameState.LoadingSave:
                case GameState.Multiplayer:
                case GameState.ExitingGame:
                case GameState.SpectatorMode:
                case GameState.UnlockingContent:
                case GameState.UpdatingResources:
                case GameState.SystemTesting:
                    break;
                default:
                    // Every current GameState value is listed as a no-op, so this throws only for
                    // a value outside the list. A new enum member must be added here, or raising
                    // it will throw.
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        private void GameplayChange(GameplayState state)
        {
            switch (state)
            {
                case GameplayState.LevelStart:
                    // Every element of both arrays must be assigned. A null entry throws and stops
                    // the remaining activations and the player setup below.
                    foreach (var feel in feelLevelStartYes)
                    {
                        feel.SetActive(true);
                    }

                    for (int i = 0; i < feelLevelStartNo.Length; i++)
                    {
                        feelLevelStartNo[i].SetActive(true);
                    }

                    player._moveSpeed = 15f;
                    // originalMoveSpeed is set along with _moveSpeed because ResetSpeed copies
                    // originalMoveSpeed back. Without it, leaving aim mode would restore the speed
                    // captured in the player's Awake instead of 15.
                    player.originalMoveSpeed = 15f;
                    player.directionYForce = 80f;
                    break;
                case GameplayState.Victory:
                    feelVictory.ExecuteFeeling(true);
                    break;
                case GameplayState.Defeat:
                    feelDefeat.ExecuteFeeling(true);
                    break;
                case GameplayState.None:
                case GameplayState.Playing:
                case GameplayState.Paused:
                case GameplayState.SpecialEvent:
                case GameplayState.BossPreparation:
                case GameplayState.LevelTransition:
                case GameplayState.Countdown:
                case GameplayState.Tutorial:
                case GameplayState.Overtime:
                case GameplayState.Cinematic:
                    break;
                default:
                    // As in GameChange, a GameplayState added later must be listed here, since
                    // unlisted values throw ArgumentOutOfRangeException.
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }
    }
}
