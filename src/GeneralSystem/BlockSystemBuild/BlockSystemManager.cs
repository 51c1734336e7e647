/*
 * Keeps the first BlockSystemManager to awake as the shared Instance. Any later one logs an error
 * and stays in place without replacing it.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.BlockSystemBuild
{
    public class BlockSystemManager : MonoBehaviour
    {
        public static BlockSystemManager Instance {
            get; 
            set;
        }

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                UtilsBuild.GameLog.LogError("Duplicate instance, please fix it", gameObject);
            }
        }
    }
}
