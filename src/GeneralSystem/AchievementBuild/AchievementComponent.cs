/*
 * Places one achievement in the world. When enabled, it loads that achievement's save through
 * AchievementManager. Two seconds later it does one of two things: it arms the world locator, or,
 * if the achievement was already retrieved, it turns the locator off and lists the entry as
 * collected. When the locator raises OnActive, the settings go to the child
 * AchievementComponentAction, which records the collection.
 */
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.AchievementBuild
{
    public class AchievementComponent : MonoBehaviour
    {
        [SerializeField] private LocatorObjectInWorld locatorObjectInWorld;
        [SerializeField] private AchievementComponentSo settingsAchievement;
        public AchievementComponentAction action;

        private void Awake()
        {
            // Keeps the locator off until SetSettings has read the loaded save state.
            locatorObjectInWorld.enabled = false;
        }

        private void OnEnable()
        {
            AchievementManager.Instance.LoadAchievement(settingsAchievement);
            Init();
        }

        private void Init()
        {
            Invoke(nameof(SetSettings), 2);
        }

        private void SetSettings()
        {
            if (!settingsAchievement.achievementInventory.retrieved)
            {
                // Passing true also finds an inactive child.
                action = transform.GetComponentInChildren<AchievementComponentAction>(true);
                locatorObjectInWorld.enabled = true;
                // ActiveFromLoad removes itself on its first call, so each arming responds to only
                // one activation.
                locatorObjectInWorld.OnActive += ActiveFromLoad;
            }
            else
            {
                // Already retrieved: the locator is shut off. The entry is added to collectInGame
                // so the results panel shows it; a level completion leaves its save as it is.
                locatorObjectInWorld.canOperate = false;
                locatorObjectInWorld.enabled = false; 
                AchievementManager.Instance.collectInGame.Add(settingsAchievement);
            }
        }

        private void ActiveFromLoad()
        {
            locatorObjectInWorld.OnActive -= ActiveFromLoad;
            action = transform.GetComponentInChildren<AchievementComponentAction>(true);
            action.SetAchievement(settingsAchievement);
        }
    }
}
