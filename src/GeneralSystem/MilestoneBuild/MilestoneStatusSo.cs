/*
 * A per-level configuration asset plus the progress saved for it. CheckStatus loads that progress
 * under a key built from levelName, applies the unlock rule chosen by modeUnlock and saves the
 * result. SaveStatus writes it back under the same key, so levelName must be filled before either
 * is used. LevelMilestoneInfo and MatchInfo are the serializable records that make up the saved
 * progress.
 */
using System;
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.AchievementBuild;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.GeneralSystem.RuleSystemBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;
using UnityEngine.SceneManagement;

namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    [CreateAssetMenu(fileName = "Milestone Status", menuName = "GameLogic/Milestone/Milestone Status", order = 1)]
    public class MilestoneStatusSo : ScriptableObject
    {
        [Header("Level Info")]
        [TextArea]
        public string levelInfo;
        /// <summary>
        /// Filled at runtime by MilestoneAreaManager from the scene's address; it forms the save
        /// key.
        /// </summary>
        public string levelName;
        public string displayName;
        public AssetReference assetScene;
         
        [Range(1, 200)] 
        public int energyCost;

        [Range(1, 200)] 
        public int quantityProtoCoinsToPastLevel = 60;
        
        [SerializeField] private ModeLevel modeLevelState;
        [ConditionalHide(nameof(modeLevelState), (int) ModeLevel.ByTime)]
        [Range(30, 1000)]
        [SerializeField] private float maxTimeLevel;
        public float MaxTimeLevel => maxTimeLevel;
        public ModeLevel ModeLevelState => modeLevelState;
        
        public Tier tierLevelMilestone;
        public Tier[] tierShipCanOperate;
        public int quantityStars; 
        
        public ModeUnlock modeUnlock;
        [ConditionalHide(nameof(modeUnlock), (int) ModeUnlock.ByLevel)]
        public int levelToUnlock; 
        [ConditionalHide(nameof(modeUnlock), (int) ModeUnlock.ByMap)]
        public MilestoneStatusSo milestoneStatus; 
        
        public AchievementComponentSo[] achievementComponentLevel;
        
        [Header("Ambience Level")] 
        public bool levelHasObjectCanDestroyShipAutomatic;
        public bool levelHasLowerYourFuel;

        [Header("Rule Level")]
        [SerializeField] private RuleLevel ruleLevel;  
       
        public RuleLevel RuleLevel => ruleLevel;
        
        /// <summary>
        /// Replaced by CheckStatus with the saved copy or a fresh record.
        /// </summary>
        public LevelMilestoneInfo levelData;

        public void CheckStatus()
        {
            levelData = Helpers.LoadData<LevelMilestoneInfo>("levelData" + levelName) ?? new LevelMilestoneInfo();
            
            switch (modeUnlock)
            {
                case ModeUnlock.ByLevel :
                    // Unlocking by user level is one-way. With levelToUnlock 10, a level 9 user
                    // stays locked and a level 10 user unlocks, and nothing here locks the level
                    // again.
                    if (levelData.currentLockStatus == StatusLock.Lock)
                    {
                        if (ProfileDataManager.Instance.profile.levelUser < levelToUnlock) break;
                        
                        levelData.currentLockStatus = StatusLock.Unlock;
                    }
                    break;
                case ModeUnlock.ByMap:
                    // Recomputed on every check, so this level locks again if the referenced
                    // level's data is not complete. That data must be loaded first.
                    levelData.currentLockStatus =  milestoneStatus.levelData.isComplete ? StatusLock.Unlock : StatusLock.Lock;
                    break;
                case ModeUnlock.Unlock:
                    // Only a Lock status changes; any other status stays.
                    if (levelData.currentLockStatus != StatusLock.Lock) break;
                    
                    levelData.currentLockStatus = StatusLock.Unlock;
                    break;
                case ModeUnlock.NotAvailable:
                    // Saves the loaded or fresh record unchanged.
                    SaveStatus();
                    return;
                default:
                    throw new ArgumentOutOfRangeException();
            }  
            SaveStatus();
        }

        /// <summary>
        /// Also called directly when a level is completed, after its counters change.
        /// </summary>
        public void SaveStatus()
        {
            Helpers.SaveData(levelData, "levelData" + levelName); 
        }
    }
    
    /// <summary>
    /// Saved progress of one level: lock status, counters, completion and per-match records.
    /// </summary>
    [Serializable]
    public class LevelMilestoneInfo
    {
        public StatusLock currentLockStatus;
        public int idBestTime;
        public int idBestExperience;
        public List<MatchInfo> matchInfos;
        public int quantityIntent; 
        public int quantityComplete; 
        public bool isComplete;
        public bool isHasSpecialObject;
        
        public bool isPerfectDamage;
        public bool isPerfectTake;
    }
    
    /// <summary>
    /// Statistics recorded for one match of a level, stored in LevelMilestoneInfo.matchInfos.
    /// </summary>
    [Serializable]
    public class MatchInfo
    {
        public double timeParty;
        public float damageTakeInPercentage;
        public int turboBootsUse;
        public int slowDownUse;
        public int quantityAvoidObjects;
        public string dateMatch;
        public bool isComplete;
        public int quantityProtoCoinsCollect;
        public int quantityPlusFuelCollect;
        public int quantityPlusOxygenCollect;
        public double expLevel;
    }
    

}
