/*
 * Holds and persists the graphics settings: quality tier, FPS cap, texture level and draw distance
 * index. Set methods store a value through PersistencePlayerPrefs and apply it, while Load methods
 * read stored values back into fields, and LoadTexture also re-applies its value.
 * FinishCalculateFrameRate picks all three levels from a measured frame rate. Listeners use
 * OnGraphicsChange for tier changes and OnGraphicsDraw for draw distance changes.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.PlayerPrefsData;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemGraphicsBuild
{
    public class GraphicsSystemManager : MonoBehaviour
    {
        #region Variables
        
        public GraphicsTier currentGraphicsLevel;
        
        public bool autoGraphics;

        public int currentGraphicTier;

        public bool setUnlimitedGraphics;

        private int _textureTier;

        private int _currentLevelDistanceDraw;
        /// <summary>
        /// Far clip distances by draw distance index 0 to 2, read by GetLevelDraw.
        /// </summary>
        private readonly int[] _levelDraw = {350, 750, 1000};
        
        /// <summary>
        /// Raised by SetQualityGraphics and FinishCalculateFrameRate; GraphicsComponent listens to
        /// it.
        /// </summary>
        public Action OnGraphicsChange;
        /// <summary>
        /// Raised by SetDrawDistance; DrawDistanceGraphics listens to it.
        /// </summary>
        public Action OnGraphicsDraw;

        public static GraphicsSystemManager Instance { get; set; } 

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
        
        private void Start()
        {
            // When set, Start hands off to SystemControl.Instance.InitGraphics.
            if (autoGraphics)
            {
                SystemControl.Instance.InitGraphics();
            }
        }
        
        #endregion
        
        #region Methods this class
        
        public void LoadSettingsGraphics()
        {
            // The return values are dropped; these calls are made for the fields, FPS cap and
            // texture quality they set.
            LoadQualityGraphics();
            LoadFpsLimits();
            LoadTexture();
            LoadDrawDistance();
        }
        
        public void SetQualityGraphics(int index)
        {
            // The index is saved even outside 0-3. Such a value leaves currentGraphicsLevel
            // unchanged, and the event still fires.
            PersistencePlayerPrefs.SavePrefsInt("currentGraphicsLevel", index);

            currentGraphicsLevel = index switch
            {
                0 => GraphicsTier.Low,
                1 => GraphicsTier.Medium,
                2 => GraphicsTier.High,
                3 => GraphicsTier.Ultra,
                _ => currentGraphicsLevel
            };

            OnGraphicsChange?.Invoke();
        }

        public int LoadQualityGraphics()
        {
            // Returns the raw stored value, which the interface uses as an array index. This does
            // not raise OnGraphicsChange.
            var value = PersistencePlayerPrefs.LoadPrefsInt("currentGraphicsLevel");
            
            currentGraphicsLevel = value switch
            {
                0 => GraphicsTier.Low,
                1 => GraphicsTier.Medium,
                2 => GraphicsTier.High,
                3 => GraphicsTier.Ultra,
                _ => currentGraphicsLevel
            };

            return value;
        }

        public void FinishCalculateFrameRate(float fps)
        {
            // Buckets: under 40 is Low, 40 up to 60 is Medium, 60 up to 95 is High, and 95 or more
            // is Ultra. Example: 72 fps gives quality 2, texture 2 and draw index 1 (750). A NaN
            // rate matches no branch and leaves the settings as they were.
            if (fps < 40)
            {
                currentGraphicsLevel = GraphicsTier.Low;
                SetQualityGraphics(0);
                SetTextureQuality(0);
                SetDrawDistance(0);
            }
            else if (fps is >= 40 and < 60)
            {
                currentGraphicsLevel = GraphicsTier.Medium;
                SetQualityGraphics(1);
                SetTextureQuality(1);
                SetDrawDistance(1);
            }
            else if (fps is >= 60 and < 95)
            {
                currentGraphicsLevel = GraphicsTier.High;
                SetQualityGraphics(2);
                SetTextureQuality(2);
                SetDrawDistance(1);
            }
            else if (fps >= 95)
            {
                currentGraphicsLevel = GraphicsTier.Ultra;
                SetQualityGraphics(3);
                SetTextureQuality(2);
                SetDrawDistance(2);
            }
            
            // In each branch OnGraphicsChange already fired inside SetQualityGraphics, so
            // listeners run twice for one measured rate.
            UtilsBuild.GameLog.LogMessage("Tier graphics => " + currentGraphicsLevel, gameObject);
            OnGraphicsChange?.Invoke();
        }
        
        public void SetFpsLimits(bool setUnlimited)
        {
            if(setUnlimited)
            {
                // "Unlimited" is a cap of 120, stored as the string "120".
                Application.targetFrameRate = 120;
                PersistencePlayerPrefs.SavePrefsString("FPS","120");
            }
            else
            {
                Application.targetFrameRate = 60;
                PersistencePlayerPrefs.SavePrefsString("FPS", "60");
            }
            setUnlimitedGraphics = setUnlimited;
        }
        
        private void LoadFpsLimits()
        {
            var val = PersistencePlayerPrefs.LoadPrefsString("FPS");
            // "Unknown" is treated as no saved value and replaced by "60".
            if (val == "Unknown")
            {
                PersistencePlayerPrefs.SavePrefsString("FPS","60");
                val = PersistencePlayerPrefs.LoadPrefsString("FPS");
            }
            
            // Any stored text other than "60", e.g. "120", selects the 120 cap.
            SetFpsLimits(val != "60");
            setUnlimitedGraphics = val != "60";
        }
        
        public void SetTextureQuality(int index)
        {
            // Texture index 0 is the lowest, while quality level 0 of SetTierGraphics is the highest.
            SystemControl.SetTierGraphics(2 - index);
            // Stores the texture index as given, not the flipped quality level.
            PersistencePlayerPrefs.SavePrefsInt("_textureTier", index);
        }

        public int LoadTexture()
        {
            _textureTier = PersistencePlayerPrefs.LoadPrefsInt("_textureTier");
            SetTextureQuality(_textureTier);
            return _textureTier;
        }

        public void SetDrawDistance(int value)
        {
            // There is no range check: GetLevelDraw throws IndexOutOfRangeException unless the
            // value is 0, 1 or 2.
            PersistencePlayerPrefs.SavePrefsInt("_currentLevelDistanceDraw",value);
            _currentLevelDistanceDraw = value;
            OnGraphicsDraw?.Invoke();
        }
        
        public int LoadDrawDistance()
        {
            // Does not raise OnGraphicsDraw, so cameras pick up the value only on their next
            // OnEnable or draw event.
            _currentLevelDistanceDraw = PersistencePlayerPrefs.LoadPrefsInt("_currentLevelDistanceDraw");
            return _currentLevelDistanceDraw;
        }
        
        public int GetLevelDraw()
        {
            // Example: index 1 returns 750.
            return _levelDraw[_currentLevelDistanceDraw];
        }
        
        #endregion
    }
}
