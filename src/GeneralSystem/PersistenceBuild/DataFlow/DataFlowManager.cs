/*
 * Keeps a static reference to the first DataFlowManager that wakes; later ones log an error but
 * are neither destroyed nor stored.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow
{
    public class DataFlowManager : MonoBehaviour
    {
        public static DataFlowManager Instance { get; set; }
        
        private void Awake()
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
    }
}
