/*
 * Plays an InteractionFeelMinimal feel when the game reaches one chosen state. typeActionGame
 * decides which GameGeneralManager event is followed: game-state changes, compared against
 * gameState, or gameplay-state changes, compared against gameplayState. It subscribes in OnEnable
 * and unsubscribes in OnDisable, so only enabled objects react. GameGeneralManager.Instance must
 * exist before this enables.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.LobbyBuild
{
    public class ActionGameplayComponent : MonoBehaviour
    {
        public TypeActionGame typeActionGame;

        [ConditionalHide(nameof(typeActionGame), (int)TypeActionGame.Game)] [SerializeField]
        private GameState gameState;

        [ConditionalHide(nameof(typeActionGame), (int)TypeActionGame.Gameplay)] [SerializeField]
        private GameplayState gameplayState;

        [SerializeField]
        private InteractionFeelMinimal interactionFeelMinimal;
        
        /// <summary>
        /// Any TypeActionGame other than Game and Gameplay throws, both here and in OnDisable.
        /// </summary>
        private void OnEnable()
        {
            switch (typeActionGame)
            {
                case TypeActionGame.Game:
                    GameGeneralManager.Instance.OnGameStateChange += ChangeGameState;
                    break;
                case TypeActionGame.Gameplay:
                    GameGeneralManager.Instance.OnGameplayStateChange += ChangeGameplay;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void OnDisable()
        {
            switch (typeActionGame)
            {
                case TypeActionGame.Game:
                    GameGeneralManager.Instance.OnGameStateChange -= ChangeGameState;
                    break;
                case TypeActionGame.Gameplay:
                    GameGeneralManager.Instance.OnGameplayStateChange -= ChangeGameplay;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        /// Fires only on an exact match. Each event that carries the configured state calls
        /// ExecuteFeeling(true) again, while events for other states are ignored.
        /// </summary>
        private void ChangeGameplay(GameplayState state)
        {
            if (state == gameplayState)
            {
                interactionFeelMinimal.ExecuteFeeling(true);
            }
        }

        /// <summary>
        /// Same rule for the game-state event: only a value equal to gameState triggers the feel.
        /// </summary>
        private void ChangeGameState(GameState state)
        {
            if (state == gameState)
            {
                interactionFeelMinimal.ExecuteFeeling(true);
            }
        }
    }
}
