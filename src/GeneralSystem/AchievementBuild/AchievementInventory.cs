/*
 * Serializable save record for one achievement: a retrieved flag plus timestamp strings for its
 * creation and retrieval.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.AchievementBuild
{
    [System.Serializable]
    public class AchievementInventory
    {
        public bool retrieved;
        public string dateCreated;
        public string dateRetrieved;
    }
}
