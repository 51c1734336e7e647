using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SceneBuild
{
    /// <summary>
    /// Scene-wide settings that the managers of the loaded scenes read. useTutorial is set on the
    /// scene object: while it is on, the lobby, rewards and profile prompts are skipped.
    /// </summary>
    public class SceneActionsManager : MonoBehaviour
    {
        public static SceneActionsManager Instance;

        public bool useTutorial;

        private void Awake()
        {
            Instance = this;
            SingletonChecker.CheckSingleton(ref Instance);
        }
    }
}
