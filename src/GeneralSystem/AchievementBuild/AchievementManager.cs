/*
 * Singleton that holds the achievements collected during the current run and saves them. It
 * follows GameManagerShip's gameplay state. Start, Restart and End each replace the list with an
 * empty one. CompleteLevel stamps every unretrieved entry, marks it retrieved and saves it.
 * LoadAchievement reads or creates the save for one asset under the same key that CompleteLevel
 * writes, so both key strings must stay the same.
 */
using System;
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using RaldaLor.Scripts.UtilsBuild;
using DG.Tweening;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.AchievementBuild
{
    public class AchievementManager : MonoBehaviour
    {
        public static AchievementManager Instance { get; set; }
        /// <summary>
        /// Filled by AchievementComponent and AchievementComponentAction. The same asset can appear
        /// twice; at CompleteLevel the second copy is skipped because the first pass has already
        /// set retrieved.
        /// </summary>
        public List<AchievementComponentSo> collectInGame;
        
        private void Awake()
        {
            if (Instance == null)
            { 
                Instance = this;
                return;
            }
            GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }

        private void OnEnable()
        {
            // Subscribing here needs GameManagerShip.Instance to exist already when this component
            // is enabled.
            GameManagerShip.Instance.OnStateGameplay += ChangeGameplay;
        }

        private void OnDisable()
        {
            GameManagerShip.Instance.OnStateGameplay -= ChangeGameplay;

        }

        private void ChangeGameplay(GameManagerStateGameplay state)
        {
            switch (state)
            {
                case GameManagerStateGameplay.None:
                    break;
                case GameManagerStateGameplay.Start:
                    // A new list is assigned rather than cleared, so any other reference to the
                    // old list keeps its old entries.
                    collectInGame = new List<AchievementComponentSo>();
                    break;
                case GameManagerStateGameplay.Restart:
                    collectInGame = new List<AchievementComponentSo>();
                    break;
                case GameManagerStateGameplay.Pause:
                    break;
                case GameManagerStateGameplay.Resume:
                    break;
                case GameManagerStateGameplay.End:
                    collectInGame = new List<AchievementComponentSo>();
                    break;
                case GameManagerStateGameplay.CompleteLevel:
                    // Each entry not yet retrieved is stamped, marked retrieved and saved. For
                    // identifier "A1" the key is "AchievementInventoryA1AchievementData".
                    foreach (var achievement in collectInGame)
                    {
                        if (achievement.achievementInventory.retrieved) continue;
                        // Local time in year-month-day hour:minute:second form, using a 24-hour
                        // clock.
                        achievement.achievementInventory.dateRetrieved = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        achievement.achievementInventory.retrieved = true;
                        Helpers.SaveData(achievement.achievementInventory,
                            "AchievementInventory" + achievement.identifier + "AchievementData");
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        public void LoadAllAchievementLevel()
        {
            
        }

        /// <summary>
        /// Overwrites the asset's achievementInventory with the loaded record. Because the asset is
        /// a shared ScriptableObject, every component that refers to it sees the change.
        /// </summary>
        public void LoadAchievement(AchievementComponentSo components)
        {
            components.achievementInventory = Helpers.LoadData<AchievementInventory>("AchievementInventory" + components.identifier + "AchievementData");
            
            // A null result counts as no save yet: a record is created with dateCreated set to
            // now, retrieved left false, and it is saved at once so the next load finds it.
            if (components.achievementInventory == null)
            {
                components.achievementInventory = new AchievementInventory
                {
                    dateCreated = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                };
                Helpers.SaveData(components.achievementInventory, "AchievementInventory" + components.identifier + "AchievementData");
            } 
        }
    }
}
