/*
 * Asset that defines one achievement. identifier forms part of its save key, and LoadAchievement
 * replaces achievementInventory at runtime with the saved state.
 */
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.AchievementBuild
{
    [CreateAssetMenu(fileName = "Achievement", menuName = "GameLogic/Achievement/Achievement File", order = 1)]
    public class AchievementComponentSo : ScriptableObject
    {
        public string identifier;
        [Header("Info")] 
        public AchievementInventory achievementInventory;
    }
}
