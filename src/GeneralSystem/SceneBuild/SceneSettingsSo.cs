/*
 * Asset describing one scene: its type, file name, whether to show a progress bar, and an optional
 * loading background.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SceneBuild
{
    [CreateAssetMenu(fileName = "Scene Component", menuName = "GameLogic/Scene/Scene Components", order = 1)]
    public class SceneSettingsSo : ScriptableObject
    {
        public SceneType sceneType;
        public string sceneFileName;
        public bool showProgressBar;
        public bool hasBackground;

        [ConditionalProperty("hasBackground")]
        public Sprite backgroundLoadingScene;

        /// <summary>
        /// Awake on a ScriptableObject runs when the asset is created or loaded; here it only warns
        /// when a background is requested but no sprite is set.
        /// </summary>
        void Awake()
        {
            if (hasBackground == true && backgroundLoadingScene == null)
                GameLog.LogWarning("The scriptableObject is set to have Image background but, it doesnt have the file Image");
        }
    }
}
