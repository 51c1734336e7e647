/*
 * An asset that stores one milestone type, chosen in the Inspector and exposed read-only through
 * TypeMilestone.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    [CreateAssetMenu(fileName = "Milestone Scene Component", menuName = "GameLogic/Milestone/Milestone Component",
    order = 1)]
    public class LevelMilestoneComponentSo : ScriptableObject
    {
        [SerializeField] private TypeMilestone typeMilestone;
        public TypeMilestone TypeMilestone => typeMilestone;
    }
}
