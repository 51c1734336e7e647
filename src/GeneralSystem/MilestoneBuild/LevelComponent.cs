/*
 * Caches the current level's requirements when the object starts. It reads them from the level
 * manager's dataCurrentLevel, which must already be set.
 */
using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    public class LevelComponent : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI protoCoinsText;
        [SerializeField]
        private TextMeshProUGUI specialPartsText;

        public int requiredProtoCoins;
        public int requiredSpecialParts;
        public MilestoneStatusSo data;
        void Start()
        {
            data = LevelSystemManager.Instance.dataCurrentLevel;
            requiredProtoCoins = data.quantityProtoCoinsToPastLevel;

            if (data.achievementComponentLevel.Length > 0)
            {
                // For example, three achievements give 4; with none, the field keeps its
                // serialized value.
                requiredSpecialParts = data.achievementComponentLevel.Length + 1;
            }
        }
    }
}
