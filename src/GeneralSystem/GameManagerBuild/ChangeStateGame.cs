/*
 * Each time this object is enabled, it pushes one configured state into the GameGeneralManager
 * singleton. typeChangeState chooses whether the game state or the gameplay state is changed. The
 * singleton must already exist when this OnEnable runs.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GameManagerBuild
{
    public class ChangeStateGame : MonoBehaviour
    {
        [SerializeField] TypeChangeState typeChangeState;
        [ConditionalHide("typeChangeState", (int) TypeChangeState.Game)] [SerializeField] GameState gameState;

        [ConditionalHide("typeChangeState", (int) TypeChangeState.Gameplay)] [SerializeField]
        GameplayState gameplayState;

        void OnEnable()
        {
            switch (typeChangeState)
            {
                case TypeChangeState.Game:
                    // Repeating the current state is ignored by the manager, so re-enabling this
                    // object raises no event in that case.
                    GameGeneralManager.Instance.ChangeGameState(gameState);
                    break;
                case TypeChangeState.Gameplay:
                    GameGeneralManager.Instance.ChangeGameplayState(gameplayState);
                    break;
                default:
                    // A typeChangeState value outside the two handled ones throws, and no state
                    // changes.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
