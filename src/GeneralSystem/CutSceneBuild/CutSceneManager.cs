/*
 * Exposes the first CutSceneManager to wake as Instance; later ones only log an error and stay in
 * the scene without replacing it.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.CutSceneBuild
{
    public class CutSceneManager : MonoBehaviour
    {
        public static CutSceneManager Instance { get; set; }

        void Awake()
        {
            if (Instance == null)
                Instance = this;
            else
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }
    }
}
