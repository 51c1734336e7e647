/*
 * Holds the cinematic scene list behind a static Instance that is passed to SingletonChecker, and
 * clears hasCinematic on awake.
 */
using RaldaLor.Scripts.GeneralSystem.SceneBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RaldaLor.Scripts.GeneralSystem.CinematicBuild
{
    public class SequenceManager : MonoBehaviour
    {
        [HideInInspector]
        public bool hasCinematic = true;
        [SerializeField] private SceneSettingsSo[] cinematicScene;
        public static SequenceManager Instance;
        
        private void Awake()
        {
            Instance = this;
            SingletonChecker.CheckSingleton(ref Instance);
            
            hasCinematic = false;
        }
        
        public void LoadCinematic()
        {
            // Only the first entry is loaded, replacing all open scenes, so the array needs at
            // least one entry.
            SceneManager.LoadScene(cinematicScene[0].sceneFileName, LoadSceneMode.Single);
        }
    }
}
