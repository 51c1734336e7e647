/*
 * Drives the level-complete screen. It resets its labels, feel effects and progress bar when
 * enabled or when a new gameplay run starts, and fills them in when callers ask.
 * CallLevelCalculation animates the experience bar from the old total to the new one, rolling the
 * shown level over each time the bar passes a full 1000 points, then writes the final level into
 * the profile and refreshes the achievement marks. GainWithAdsProtoCoins counts the reward label
 * up and records in _isActiveGain that its feel effect is on, so CleanUp can turn it off. The
 * GameManagerShip subscription is tied to OnEnable and OnDisable, so that manager must exist
 * before this object is enabled.
 */
using RaldaLor.Scripts.GeneralSystem.AchievementBuild;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.UtilsBuild;
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{

    public class InterfaceCompleteLevel : MonoBehaviour
    {

        #region Serialiable

        [SerializeField] private TextMeshProUGUI expLevelText;

        [SerializeField] private TextMeshProUGUI quantityProtoCoinsText;

        [SerializeField] private TextMeshProUGUI timeMatchText;

        [SerializeField] private InteractionFeelComponent feelMultiplierPoints;

        [SerializeField] private TextMeshProUGUI textMultiplierPoints;

        [SerializeField] private InteractionFeelComponent newScoreExperience;

        [SerializeField] private InteractionFeelComponent newBestTime;

        [SerializeField] private InteractionFeelComponent updateLevel;

        [SerializeField] private TextMeshProUGUI textNewLevel;

        [Header("Level update")]
        [SerializeField] private TextMeshProUGUI currentLevel;

        [SerializeField] private TextMeshProUGUI nextLevel;

        /// <summary>
        /// Images handed to Helpers.UpdateImageList to show progress toward the next level, as a
        /// fraction of the current 1000-point level.
        /// </summary>
        [SerializeField] private UnityEngine.UI.Image[] imageListToNextLeve;

        [Header("Achievements")]
        [SerializeField] private GameObject[] checkImage;

        [SerializeField] private GameObject[] noCheckImage;

        [SerializeField] private GameObject[] achievementImage;

        #endregion

        #region Variables

        /// <summary>
        /// Set by the first instance to wake; later duplicates only log an error and leave it
        /// unchanged.
        /// </summary>
        public static InterfaceCompleteLevel Instance { get; set; }  

        /// <summary>
        /// True while feelMultiplierPoints has been fired by a positive gain, so CleanUp knows to
        /// undo it.
        /// </summary>
        private bool _isActiveGain;

        #endregion

        #region MyRegion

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

        /// <summary>
        /// Hides every achievement mark so ValidateAchievements starts from a blank state, then
        /// subscribes to gameplay state changes.
        /// </summary>
        private void OnEnable()
        {
            foreach (var image in checkImage)
            {
                image.SetActive(false);
            }

            foreach (var image in noCheckImage)
            {
                image.SetActive(false);
            }

            foreach (var image in achievementImage)
            {
                image.SetActive(false);
            }
            
            GameManagerShip.Instance.OnStateGameplay += ChangeGameplay;
        }

        /// <summary>
        /// Unsubscribes and resets every displayed value, so the next enable starts from zeros.
        /// </summary>
        private void OnDisable()
        {
            GameManagerShip.Instance.OnStateGameplay -= ChangeGameplay;
            
            CleanUp();
        }

        /// <summary>
        /// Only the Start state clears the screen; the other listed states are ignored and an
        /// unlisted value throws.
        /// </summary>
        private void ChangeGameplay(GameManagerStateGameplay state)
        {
            switch (state)
            {
                case GameManagerStateGameplay.None:
                    break;
                case GameManagerStateGameplay.Start:
                    CleanUp();
                    break;
                case GameManagerStateGameplay.Restart:
                    break;
                case GameManagerStateGameplay.End:
                    break;
                case GameManagerStateGameplay.CompleteLevel:
                    break;
                case GameManagerStateGameplay.Pause:
                    break;
                case GameManagerStateGameplay.Resume:
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        public void DoCalculation(bool newScore, bool newTime)
        {
        }
        
        /// <summary>
        /// Counts textMultiplierPoints up from 0 to valueTotal over 3.5 seconds; the feel effect
        /// and _isActiveGain are set only for a positive total, so zero or negative totals only
        /// animate the label.
        /// </summary>
        public void GainWithAdsProtoCoins(int valueTotal)
        {
            if (valueTotal > 0)
            {
                feelMultiplierPoints.FeelEvent();
                _isActiveGain = true;
            }
            DOVirtual.Int(0, valueTotal, 3.5f,  
                value => textMultiplierPoints.text = value.ToString()
            );
        }

        /// <summary>
        /// Reads tierPlayer at call time, so any change to the profile tier must happen before this
        /// call.
        /// </summary>
        public void UpdateLevelPlayer()
        {
            GameLog.LogMessage("NEW LEVEL", gameObject); 
            textNewLevel.text = ProfileDataManager.Instance.profile.tierPlayer.ToString();
            updateLevel.FeelEvent();
        }

        /// <summary>
        /// newExp is the gain, not a total, and is added to oldExp first. Example: oldExp 2500 and
        /// gain 700 give a total of 3200, previousLevelExp 2000, normalLevel 2, oldSubLevelExp 0.5
        /// and newSubLevelExp 1.2.
        /// </summary>
        public void CallLevelCalculation(float oldExp, float newExp)
        {
            newExp += oldExp;
            
            int previousLevelExp = (int)(oldExp / 1000) * 1000;
            int normalLevel = (int)(oldExp / 1000);
            int nextLevelExp = previousLevelExp + 1;
            
            float oldSubLevelExp = (oldExp - previousLevelExp) / (nextLevelExp - previousLevelExp) / 1000f;
            float newSubLevelExp = ((newExp - oldExp) / 1000) + oldSubLevelExp;
            
            Helpers.UpdateImageList(imageListToNextLeve, oldSubLevelExp);
            
            // countLevelUp is the next whole-number threshold of the tweened value, and increase
            // is how many thresholds have been passed; subtracting increase keeps the bar value
            // inside the current level.
            int countLevelUp = 1;
            int increase = 0;
            
            currentLevel.text = normalLevel.ToString();
            nextLevel.text = (normalLevel + 1).ToString();
            // Over 4 seconds the value runs from oldSubLevelExp to newSubLevelExp. In the example,
            // once it reaches 1 the labels change from 2/3 to 3/4 and the bar resets, then later
            // frames draw v - 1 and end at 0.2. Each callback handles at most one threshold.
            DOVirtual.Float(oldSubLevelExp, newSubLevelExp, 4f, v =>
            {
                Helpers.UpdateImageList(imageListToNextLeve, v - increase);
                if (v < countLevelUp) return;
                currentLevel.text = (++normalLevel).ToString();
                nextLevel.text = (normalLevel + 1).ToString();
                increase++;

                Helpers.UpdateImageList(imageListToNextLeve, 0f);
                countLevelUp++;
            }).OnComplete(() =>
            {
                // Writes and saves only when the final animated level differs from the stored
                // levelUser.
                if (ProfileDataManager.Instance.profile.levelUser != normalLevel)
                {
                    ProfileDataManager.Instance.profile.levelUser = normalLevel;
                    ProfileDataManager.Instance.SaveWithUpdateEntireScreen();
                }
            });
            
            // Runs right after the tween starts rather than when it completes, so the achievement
            // marks appear while the bar is still animating.
            ValidateAchievements();
        }

        /// <summary>
        /// Shows the check and achievement images for each retrieved achievement and the no-check
        /// image otherwise; entries past collect.Count keep the hidden state set in OnEnable.
        /// </summary>
        private void ValidateAchievements()
        {
            var collect = AchievementManager.Instance.collectInGame;

            for (var i = 0; i < collect.Count; i++)
            {
                if (collect[i].achievementInventory.retrieved)
                {
                    checkImage[i].SetActive(true);
                    achievementImage[i].SetActive(true);
                    noCheckImage[i].SetActive(false);
                }
                else
                {
                    checkImage[i].SetActive(false);
                    achievementImage[i].SetActive(false);
                    noCheckImage[i].SetActive(true);
                }
            }
        }

        /// <summary>
        /// Returns every label to zero, the bar to empty and the time label to the Helpers
        /// formatting of 0 seconds; the multiplier effect is reversed only if a gain fired it.
        /// </summary>
        private void CleanUp()
        {
            if (_isActiveGain)
            {
                _isActiveGain = false;
                feelMultiplierPoints.NoFeelEvent();
            }
            
            Helpers.UpdateImageList(imageListToNextLeve, 0);
            
            textMultiplierPoints.text = "0";
            expLevelText.text = "0";
            quantityProtoCoinsText.text = "0";
            timeMatchText.text = Helpers.ConvertSecondInHourFormat(0);
            
            newBestTime.NoFeelEvent();
            newScoreExperience.NoFeelEvent();
        }
        #endregion
    }
}
