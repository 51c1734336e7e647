/*
 * A child object that adds its achievement to AchievementManager.collectInGame each time it is
 * enabled, once SetAchievement has armed it. SetAchievement deactivates the object, so the add
 * happens on its next activation.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.AchievementBuild
{
    public class AchievementComponentAction : MonoBehaviour
    {
        [SerializeField] private AchievementComponentSo settingsAchievement;
        private bool _readyToAdd;
        
        private void OnEnable()
        {
            // Any enable before SetAchievement, including the first one in the scene, adds
            // nothing.
            if(!_readyToAdd)
                return;
            
            if(settingsAchievement == null)
            {
                GameLog.LogError("Failed to load achivement", gameObject);
                return;
            }
            AchievementManager.Instance.collectInGame.Add(settingsAchievement);
        }

        public void SetAchievement(AchievementComponentSo componentSo)
        {
            settingsAchievement = componentSo;
            _readyToAdd = true;
            gameObject.SetActive(false);
        }
    }
}
