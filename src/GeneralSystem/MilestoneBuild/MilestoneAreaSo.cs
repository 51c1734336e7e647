/*
 * An area asset read by MilestoneAreaManager. It holds the area's name, energy cost, unlock mode
 * with the area or user level that mode needs, its levels, and the saved progress the manager
 * loads into it.
 */
using RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    [CreateAssetMenu(fileName = "Milestone Area", menuName = "GameLogic/Milestone/Milestone Area", order = 1)]
    public class MilestoneAreaSo : ScriptableObject
    {
        [SerializeField] 
        private string nameArea; 
        public string NameArea => nameArea;

        [Range(5, 100)]
        [SerializeField] private int costEnergy = 5;
        
        /// <summary>
        /// Stored as a whole number from 5 to 100 but exposed as a float.
        /// </summary>
        public float CostEnergy => costEnergy;
        public int lastSelected;
        
        [SerializeField]
        private MilestoneAreaMode modeUnlock;
        public MilestoneAreaMode ModeUnlock => modeUnlock;
        
        [ConditionalHide(nameof(modeUnlock), (int) MilestoneAreaMode.ByArea)]
        [SerializeField] 
        private MilestoneAreaSo areaRequired; 
        public MilestoneAreaSo AreaRequired => areaRequired;
            
        [ConditionalHide(nameof(modeUnlock), (int) MilestoneAreaMode.ByLevel)]
        [Range(0, 500)]
        [SerializeField] 
        private int levelRequired; 
        public int LevelRequired => levelRequired;
        
        /// <summary>
        /// Overwritten from saved data each time the area manager is enabled.
        /// </summary>
        public MilestoneAreaInfo milestoneAreaInfo;

        [SerializeField] 
        private Kingdom[] areaMaps;
        
        public Kingdom[] AreaMaps => areaMaps;
    }
}
