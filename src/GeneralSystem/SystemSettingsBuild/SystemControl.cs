/*
 * Picks a starting graphics quality tier from hardware specs and measures the frame rate the game
 * actually reaches. Awake registers the singleton and caches SystemInfo values. On a first run of
 * the game, Start turns FPS limits on and calls InitGraphics; otherwise it loads the saved
 * graphics settings. InitGraphics samples the frame rate every half second and sets a tier from
 * the cached specs. Six seconds later GetFpsAverage stops sampling and hands the average to
 * GraphicsSystemManager, and one second after that ResetAction turns the feel action and the FPS
 * limits off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild;
using RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemGraphicsBuild;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild
{
    public class SystemControl : MonoBehaviour
    {
        public static SystemControl Instance { get; set; }

        /// <summary>
        /// Holds one sample per CustomUpdate call. Nothing here clears it, so a second InitGraphics
        /// call averages its samples together with the earlier ones.
        /// </summary>
        [SerializeField] private List<float> fpsHistoric;
        [SerializeField] private bool useEditorFrame;
        [SerializeField] [ConditionalProperty(nameof(useEditorFrame))] [Range(10, 120)] private float targetFps;
        [SerializeField] private InteractionFeelMinimal calculateFpsAction;
        
        public float averageFps;
        
        private int _processorCount;
        private int _processorFrequency;
        private string _gpuName;
        private int _vramSize;
        private int _shaderLevel;
        private long _totalMemory;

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
            useEditorFrame = false;
            // SystemInfo reports processor frequency in MHz and graphics and system memory in
            // megabytes, which are the units CheckSystem's thresholds compare against.
            _processorFrequency = SystemInfo.processorFrequency;
            _processorCount = SystemInfo.processorCount;
            _gpuName =  SystemInfo.graphicsDeviceName;
            _vramSize = SystemInfo.graphicsMemorySize;
            _shaderLevel = SystemInfo.graphicsShaderLevel;
            _totalMemory = SystemInfo.systemMemorySize;
        }

        private void Start()
        {
            if (InitializationGame.Instance.gameFirstIni)
            {
                GraphicsSystemManager.Instance.SetFpsLimits(true);
                InitGraphics();
            }
            else
            {
                GraphicsSystemManager.Instance.LoadSettingsGraphics();
            }
        }

        public void InitGraphics()
        {
            calculateFpsAction.ExecuteFeeling(true);
            // Sampling starts at once and repeats every 0.5 s until GetFpsAverage cancels it at 6
            // s, so the average covers about a dozen samples.
            InvokeRepeating(nameof(CustomUpdate), 0f, .5f);
            Invoke(nameof(GetFpsAverage), 6);

            CheckSystem();
        }
        
        private void CustomUpdate()
        {
            // Unscaled delta keeps samples independent of Time.timeScale. A 0.02 s frame gives
            // 1/0.02 = 50, and the int cast truncates 59.9 to 59.
            var currentFps = (int) (1f / Time.unscaledDeltaTime);
            fpsHistoric.Add(currentFps);
        }
        
        private void CheckSystem()
        {
            // Tier 0 is the highest. Only tier 0 also checks system RAM. Example: 6 cores at 3000
            // MHz with 4096 MB of VRAM fail the 8-core test but pass the medium test, giving tier
            // 1.
            if (_processorCount >= 8 && _processorFrequency >= 2000 && _vramSize >= 4096 && _shaderLevel >= 45 && _totalMemory >= 4096)
            {
                SetTierGraphics(0);
            }
            else if (_processorCount >= 4 && _processorFrequency >= 1500 && _vramSize >= 2048 && _shaderLevel >= 30)
            {
                SetTierGraphics(1);
            }
            else
            {
                SetTierGraphics(2);
            }
        }

        /// <summary>
        /// Maps 0, 1 and 2 to the quality level with the same index, and any other value falls back
        /// to level 2.
        /// </summary>
        public static void SetTierGraphics(int level)
        {
            switch (level)
            {
                case 0:
                    QualitySettings.SetQualityLevel(0);
                    GameLog.LogMessage("High Graphics Settings");
                    break;
                case 1:
                    QualitySettings.SetQualityLevel(1);
                    GameLog.LogMessage("Medium Graphics Settings");
                    break;
                case 2:
                    QualitySettings.SetQualityLevel(2);
                    GameLog.LogMessage("Low Graphics Settings");
                    break;
                 
                default:
                    QualitySettings.SetQualityLevel(2);
                    GameLog.LogMessage("Low Graphics Settings");
                    break;
                    
            }
           
        }
        
        private void GetFpsAverage()
        {
            CancelInvoke(nameof(CustomUpdate));
            // Enumerable.Average throws on an empty list; the first CustomUpdate call at time zero
            // normally leaves at least one sample.
            averageFps = fpsHistoric.Average();
            if(useEditorFrame) averageFps = targetFps;
            
            GameLog.LogMessage("FPS AVERAGE: " + averageFps, gameObject);
            GraphicsSystemManager.Instance.FinishCalculateFrameRate(averageFps);
            Invoke(nameof(ResetAction), 1);
        }

        
        private void ResetAction()
        {
            calculateFpsAction.ExecuteFeeling(false);
            GraphicsSystemManager.Instance.SetFpsLimits(false);
        }
    }
}
