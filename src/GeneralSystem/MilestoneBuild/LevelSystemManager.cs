/*
 * Tracks play time for the running level and a per-second countdown for timed parties. ChangeState
 * is driven by gameplay states: it resets, pauses and stops the clock, and on completion it marks
 * and saves the level data. StartTravel lets the clock run. Every frame, Update calls EndTimer,
 * which adds frame time to secondsTime only while running; once SetPartyByTime has armed the
 * countdown, EndTimer also counts it down.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    public class LevelSystemManager : MonoBehaviour
    {
        public static LevelSystemManager Instance { get; set; }
        private bool _canContinue;
        private bool _isPartyByTime = false;
        private float _maxTimeParty;
        private TextMeshProUGUI _textUpPartyByTime;

        /// <summary>
        /// Stays -1 until a Start or Restart state resets it to 0.
        /// </summary>
        public float secondsTime = -1;
        private float _timeElapsed;
        public MilestoneStatusSo dataCurrentLevel;

        void Awake()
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

        void Update()
        {
            EndTimer();
        }

        public void StartTravel()
        {
            _canContinue = true;
        }

        public void ChangeState(GameManagerStateGameplay state)
        {
            switch (state)
            {
                // Start does not set the clock running, so StartTravel or Resume must follow. It
                // also caches the level that CompleteLevel later saves.
                case GameManagerStateGameplay.Start:
                    InterfaceManagerBk.Instance.LevelModeByTime(false);
                    
                    secondsTime = 0;
                    if (KingdomSelect.Instance.currenLevelSelected.configLevel.ModeLevelState == ModeLevel.ByTime)
                    {
                        InterfaceManagerBk.Instance.LevelModeByTime(true);
                    }
                    
                    dataCurrentLevel = KingdomSelect.Instance.currenLevelSelected.configLevel;
                    break;
                case GameManagerStateGameplay.Restart:
                    secondsTime = 0;
                    break;
                case GameManagerStateGameplay.End:
                    _canContinue = false;
                    _isPartyByTime = false;
                    break;
                // Relies on dataCurrentLevel cached by an earlier Start; the save key comes from
                // that level's levelName.
                case GameManagerStateGameplay.CompleteLevel:
                    _canContinue = false;
                    _isPartyByTime = false;
                    dataCurrentLevel.levelData.isComplete = true;
                    dataCurrentLevel.levelData.quantityComplete++;
                    dataCurrentLevel.SaveStatus();
                    break;
                case GameManagerStateGameplay.Pause:
                    _canContinue = false;
                    break;
                case GameManagerStateGameplay.Resume:
                    _canContinue = true;
                    break;
                case GameManagerStateGameplay.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }
        public void SetPartyByTime(TextMeshProUGUI text, float maxTime)
        {
            _textUpPartyByTime = text;
            _isPartyByTime = true;
            _timeElapsed = 0;
            _maxTimeParty = maxTime;
        }
        private void EndTimer()
        {
            // Pause, End, CompleteLevel and the initial state leave this false, so neither timer
            // advances.
            if (!_canContinue) return;

            secondsTime += Time.deltaTime;
            if (!_isPartyByTime)
            {
                return;
            }
            
            _timeElapsed += Time.deltaTime;

            // Each whole second takes one from the countdown, and any overshoot past 1 is dropped.
            // At 60 fps, sixty frames of about 0.0167 s reach 1, so a countdown of 60 becomes 59
            // and the text shows that value formatted.
            if (_timeElapsed >= 1f)
            {
                _timeElapsed = 0;
                _maxTimeParty--;
                _textUpPartyByTime.text = Helpers.FormatTime(_maxTimeParty);
            }
        }
    }
}
