/*
 * Backs the graphics settings menu. Button handlers pass a tier index to GraphicsSystemManager,
 * which stores and applies it, and then the menu is refreshed so that each tier group shows only
 * the GameObject for the stored index. The FPS dropdown maps 0 to the 60 fps cap and 1 to the 120
 * cap. Each change is wrapped in LoadingManagerInterface's loading state, switched on before the
 * call and off after it.
 */
using RaldaLor.Scripts.GeneralSystem.SceneBuild.Loading;
using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemGraphicsBuild
{
    public class GraphicsInterfaceManager : MonoBehaviour
    {
        #region Variables

        /// <summary>
        /// One GameObject per quality tier index; LoadConfigurationInterface activates only the one
        /// matching the stored value.
        /// </summary>
        [Header("Graphics Tier Settings")] 
        [SerializeField] private GameObject[] tierGraphics;
        
        [Header("Video FPS Settings")]
        [SerializeField] private TMP_Dropdown dropdownFps;
        
        [Header("Texture Tier Settings")]
        [SerializeField] private GameObject[] tierTexture;
        
        [Header("Draw Distance Tier Settings")]
        [SerializeField] private GameObject[] tierDrawDistance;
       
        [Header("Fidelity Super Resolution Tier Settings")]
        [SerializeField] private GameObject[] tierFidelitySuperResolution;
        
        public static GraphicsInterfaceManager Instance { get; set; } 

        #endregion
        
        #region Methods unity common
        
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                UtilsBuild.GameLog.LogError("Duplicate instance, please fix it",gameObject);
            }
        }
        
        private void OnEnable()
        {
            // The dropdown shows the current cap: 1 when setUnlimitedGraphics is set, otherwise 0.
            dropdownFps.value = GraphicsSystemManager.Instance.setUnlimitedGraphics ? 1 : 0;
            LoadConfigurationInterface();
        }
        
        #endregion
        
        #region Methods Button
        
        public void Save()
        {
            SetFpsUnlimited();
        }
        
        #endregion
        
        #region Methods this class

        public void LoadConfigurationInterface()
        {
            // These manager Load calls also set its state. LoadTexture re-applies texture quality,
            // so opening the menu re-applies it too.
            var loadedQuality = GraphicsSystemManager.Instance.LoadQualityGraphics();
            for (var i = 0; i < tierGraphics.Length; i++)
            {
                // Example: stored quality 2 activates tierGraphics[2] and deactivates the rest; a
                // value outside the array leaves every entry inactive.
                tierGraphics[i].SetActive(loadedQuality == i);
            }
            
            var loadedTexture = GraphicsSystemManager.Instance.LoadTexture();
            for (var i = 0; i < tierTexture.Length; i++)
            {
                tierTexture[i].SetActive(loadedTexture == i);
            }
            
            var drawDistance = GraphicsSystemManager.Instance.LoadDrawDistance();
            for (var i = 0; i < tierDrawDistance.Length; i++)
            {
                tierDrawDistance[i].SetActive(drawDistance == i);
            }
        }

        public void SetFpsUnlimited()
        {
            // Loading is switched on and off within the same call, with no wait between them.
            LoadingManagerInterface.Instance.LoadingAction(true);
            // Dropdown value 0 keeps the 60 fps cap; any other value selects the 120 cap.
            if (dropdownFps.value == 0)
            {
                GraphicsSystemManager.Instance.SetFpsLimits(false);
            }
            else
            {
                GraphicsSystemManager.Instance.SetFpsLimits(true);
            }
            LoadingManagerInterface.Instance.LoadingAction(false);
        }

        public void SetTierQualityGraphics(int index)
        {
            LoadingManagerInterface.Instance.LoadingAction(true);
            // Stores the tier and raises OnGraphicsChange before the menu refresh reads it back.
            GraphicsSystemManager.Instance.SetQualityGraphics(index);
            LoadConfigurationInterface();
            LoadingManagerInterface.Instance.LoadingAction(false);
        }
        
        public void SetTierTextureLevel(int index)
        {
            LoadingManagerInterface.Instance.LoadingAction(true);
            GraphicsSystemManager.Instance.SetTextureQuality(index);
            LoadConfigurationInterface();
            LoadingManagerInterface.Instance.LoadingAction(false);
        }
        
        public void SetTierDistanceDraw(int index)
        {
            LoadingManagerInterface.Instance.LoadingAction(true);
            // Raises OnGraphicsDraw, so active DrawDistanceGraphics cameras update their far clip
            // plane.
            GraphicsSystemManager.Instance.SetDrawDistance(index);
            LoadConfigurationInterface();
            LoadingManagerInterface.Instance.LoadingAction(false);
        }
        
        public void SetFidelitySuperResolutionQuality(int index)
        {
            LoadConfigurationInterface();
        }
        
        #endregion
    }
}
