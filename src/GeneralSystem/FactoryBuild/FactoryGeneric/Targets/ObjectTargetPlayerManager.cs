/*
 * Exposes the first instance to wake as a singleton holding the player transform, and later ones
 * log an error. GetPlayerPosition passes a start point and the player's current position to
 * Helpers.GetExtendPlayerPosition.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric.Targets
{
    public class ObjectTargetPlayerManager : MonoBehaviour
    {
        public static ObjectTargetPlayerManager Instance { get; private set; }

        public Transform playerTransform;

        void Awake()
        {
            if (Instance == null)
                Instance = this;
            else
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }

        public Vector3 GetPlayerPosition(Vector3 fromPosition)
        {
            return Helpers.GetExtendPlayerPosition(fromPosition, playerTransform.position);
        }
    }
}
