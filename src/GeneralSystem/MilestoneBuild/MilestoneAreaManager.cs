/*
 * Drives the area selector, showing one selector object per area at a time and stepping through
 * areas with wraparound. Awake starts filling every level's levelName from its addressable scene
 * and restores the last viewed area index. OnEnable shows the current area and reloads each area's
 * saved MilestoneAreaInfo, then RevisionArea updates unlock and completion state and CheckNextArea
 * sets the buttons. The viewed index is saved to player prefs on disable.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.PlayerPrefsData;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    public class MilestoneAreaManager : MonoBehaviour
    {
        public static MilestoneAreaManager Instance { get; set; }

        [SerializeField]
        private TextMeshProUGUI textMeshNameArea;

        public GameObject[] areaWorldSelector;
        public MilestoneAreaSo[] areaWorldInfo;
        [HideInInspector]
        public MilestoneAreaSo currentSelected;
        public GameObject nextButton;
        public GameObject priorButton;
        public InteractionFeelComponent nextBlockIndicatorArea;

        /// <summary>
        /// Index into both areaWorldInfo and areaWorldSelector, so the two arrays are kept in step.
        /// </summary>
        private int _currentArea;
        private Task _loadDataLevel;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
            }

            // Level names are filled in as the address lookups finish. OnEnable awaits them, since
            // the status checks load and save under levelName.
            _loadDataLevel = LoadDataLevel();

            foreach (var worldSelector in areaWorldSelector)
            {
                // All selectors start hidden; OnEnable shows only the current one.
                worldSelector.SetActive(false);
            }

            _currentArea = PersistencePlayerPrefs.LoadPrefsInt("_currentArea");

            // A saved index outside the array, for example 5 with three areas, falls back to 0.
            if (_currentArea < 0 || _currentArea >= areaWorldInfo.Length)
            {
                _currentArea = 0;
            }
        }

        async void OnEnable()
        {
            // OnEnable is async void, so the steps below may run frames later, and a failure here
            // is not returned to any caller.
            await _loadDataLevel;
            SetLevelInInterface();
            areaWorldSelector[_currentArea].SetActive(true);

            // Area infos load only after SetLevelInInterface has run above. Each defaults to a
            // fresh MilestoneAreaInfo when nothing is saved.
            foreach (var area in areaWorldInfo)
            {
                area.milestoneAreaInfo = Helpers.LoadData<MilestoneAreaInfo>("MilestoneAreaInfo" + area.NameArea) ??
                                         new MilestoneAreaInfo();
            }

            RevisionArea();
            CheckNextArea();
        }

        void OnDisable()
        {
            PersistencePlayerPrefs.SavePrefsInt("_currentArea", _currentArea);
        }



        /// <summary>
        /// Walks areas in array order, updating each state from its unlock mode and each completion
        /// flag from its levels. A Lock area ends the pass, so areas after it keep their loaded
        /// values. A ByArea area reads the required area's isComplete, which reflects this pass
        /// only if that area comes earlier in the array.
        /// </summary>
        private void RevisionArea()
        {
            foreach (var area in areaWorldInfo)
            {
                if (area.ModeUnlock == MilestoneAreaMode.Lock)
                {
                    return;
                }

                if (area.ModeUnlock == MilestoneAreaMode.Unlock && area.milestoneAreaInfo.state == MilestoneAreaState.NoStarted)
                {
                    area.milestoneAreaInfo.state = MilestoneAreaState.InProgress;
                    
                    Helpers.SaveData(area.milestoneAreaInfo, "MilestoneAreaInfo" + area.NameArea);
                }

                if (area.ModeUnlock == MilestoneAreaMode.ByArea && area.AreaRequired.milestoneAreaInfo.isComplete)
                {
                    // Not saved here; like the ByLevel case, it reaches storage only when the
                    // completion check below saves.
                    area.milestoneAreaInfo.state = MilestoneAreaState.InProgress;
                }

                if (area.ModeUnlock == MilestoneAreaMode.ByLevel && ProfileDataManager.Instance.profile.levelUser >= area.LevelRequired)
                {
                    area.milestoneAreaInfo.state = MilestoneAreaState.InProgress;
                }

                if (!area.milestoneAreaInfo.isComplete)
                {
                    // An area with no levels counts as complete, since the loop finds nothing
                    // unfinished.
                    bool isComplete = true;

                    foreach (var levelData in area.AreaMaps)
                    {
                        if (!levelData.configLevel.levelData.isComplete)
                        {
                            isComplete = false;
                            break;
                        }
                    }

                    area.milestoneAreaInfo.isComplete = isComplete;

                    // Once complete has been saved, later passes skip this check.
                    if (isComplete)
                    {
                        Helpers.SaveData(area.milestoneAreaInfo, "MilestoneAreaInfo" + area.NameArea);
                    }
                }
            }
        }

        /// <summary>
        /// Fills levelName for each level config that has a scene reference, one lookup at a time.
        /// Configs without one keep their old name and only log a warning. First() throws if a
        /// lookup returns no locations, which faults the task that OnEnable awaits.
        /// </summary>
        private async Task LoadDataLevel()
        {
            foreach (var area in areaWorldInfo)
            {
                foreach (var areaMap in area.AreaMaps)
                {
                    if (areaMap.configLevel.assetScene == null)
                    {
                        GameLog.LogWarning("Empty config Level, please fix it", gameObject);
                        continue;
                    }

                    var handle = Addressables.LoadResourceLocationsAsync(areaMap.configLevel.assetScene);
                    await handle.Task;

                    // Usamos Path.GetFileNameWithoutExtension para eliminar la extensión
                    string sceneName = Path.GetFileNameWithoutExtension(handle.Result.First().PrimaryKey);
                    // For example, a primary key of Scenes/Level01.unity yields Level01.
                    areaMap.configLevel.levelName = sceneName;
                }
            }
        }


        /// <summary>
        /// The next button shows only when a next area exists and it is not NoStarted. The prior
        /// button shows only past area 0.
        /// </summary>
        void CheckNextArea()
        {
            if (_currentArea < areaWorldInfo.Length - 1)
            {
                // The blocking indicator mirrors the button: enabled when the next area is
                // NoStarted, disabled otherwise, and left as it was on the last area.
                if (areaWorldInfo[_currentArea + 1].milestoneAreaInfo.state == MilestoneAreaState.NoStarted)
                {
                    nextButton.gameObject.SetActive(false);
                    nextBlockIndicatorArea.EnableAction();
                }
                else
                {
                    nextBlockIndicatorArea.DisableAction();
                    nextButton.gameObject.SetActive(true);
                }
            }
            else
            {
                nextButton.gameObject.SetActive(false);
            }

            priorButton.gameObject.SetActive(_currentArea > 0);
        }


        /// <summary>
        /// Wraps from the last area back to the first.
        /// </summary>
        public void NextArea()
        {
            areaWorldSelector[_currentArea].SetActive(false);
            // With three selectors, index 2 becomes -1 and the increment lands on 0.
            if (_currentArea == areaWorldSelector.Length - 1)
            {
                _currentArea = -1;
            }

            _currentArea++;
            areaWorldSelector[_currentArea].SetActive(true);
            SetLevelInInterface();
            CheckNextArea();
        }

        /// <summary>
        /// Stepping back from 0 wraps to the last area.
        /// </summary>
        public void PriorArea()
        {
            areaWorldSelector[_currentArea].SetActive(false);
            if (_currentArea == 0)
            {
                // With three selectors, index 0 becomes 3 and the decrement lands on 2.
                _currentArea = areaWorldSelector.Length;
            }

            _currentArea--;
            areaWorldSelector[_currentArea].SetActive(true);
            SetLevelInInterface();
            CheckNextArea();
        }

        /// <summary>
        /// Points currentSelected and KingdomSelect at the current area, passing its maps and
        /// lastSelected, and shows the area name.
        /// </summary>
        private void SetLevelInInterface()
        {
            currentSelected = areaWorldInfo[_currentArea];
            KingdomSelect.Instance.ManualEnable(areaWorldInfo[_currentArea].AreaMaps,areaWorldInfo[_currentArea].lastSelected);
            textMeshNameArea.text = areaWorldInfo[_currentArea].NameArea;
        }
    }
}
