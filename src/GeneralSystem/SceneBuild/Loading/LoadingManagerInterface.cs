/*
 * Uses the same singleton pattern as LoadingManager, but forwards the loading state to an
 * InteractionFeelMinimal.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SceneBuild.Loading
{
    public class LoadingManagerInterface : MonoBehaviour
    {
        /// <summary>
        /// The private setter means only this class's Awake assigns it; a duplicate logs an error
        /// and leaves the first in place.
        /// </summary>
        public static LoadingManagerInterface Instance { get; private set; }

        [SerializeField] private InteractionFeelMinimal loadingAction;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
            }
        }

        public void LoadingAction(bool state)
        {
            loadingAction.ExecuteFeeling(state);
        }
    }
}
