/*
 * Scene-wide singleton that forwards an on/off loading state to an InteractionFeelLite, which
 * ScenePartialLoad sets around its scene loads.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SceneBuild.Loading
{
    public class LoadingManager : MonoBehaviour
    {
        //Instance
        public static LoadingManager Instance { get; set; }
        
        //Reference
        public InteractionFeelLite loadingAction;

        /// <summary>
        /// The first instance to wake keeps Instance; any later one logs an error with its object
        /// for context and is not registered.
        /// </summary>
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
        
        public void StateLoading(bool state)
        {
            loadingAction.ExecuteFeeling(state);
        }
    }
}
