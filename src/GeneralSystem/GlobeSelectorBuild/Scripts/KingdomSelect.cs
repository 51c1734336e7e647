/*
 * Builds the level selector: for each kingdom it places a marker on a model by longitude and
 * latitude, and adds a button that shows the level's lock, ready, not-ready or perfect state.
 * ManualEnable fills it: it clears the previous build, spawns markers and buttons, refreshes level
 * info, and a tenth of a second later sets the status icons and, on first entry, selects the first
 * unlocked level that is neither perfect nor complete. Selecting a level, by button or SetSelect,
 * updates the interface, points the follow marker, shows retrieved achievements and records the
 * index on the milestone manager.
 */
using System;
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.AchievementBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.MilestoneBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild.LoaderSceneBuild;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts
{
    public class KingdomSelect : MonoBehaviour
    {
        public static KingdomSelect Instance { get; set; }
        
        /// <summary>
        /// The four icon lists run parallel to kingdoms by index, filled in spawn order by
        /// SpawnKingdomButton.
        /// </summary>
        private readonly List<GameObject> _imageIsLock = new List<GameObject>();
        private readonly List<GameObject> _imageIsNotReady = new List<GameObject>();
        private readonly List<GameObject> _imageIsPerfect = new List<GameObject>();
        private readonly List<GameObject> _imageIsReady = new List<GameObject>();
        private readonly List<GameObject> buttonsCreated = new List<GameObject>();

        /// <summary>
        /// CleanUp destroys the markers and buttons from earlier builds.
        /// </summary>
        private readonly List<GameObject> pointsCreated = new List<GameObject>();
        public Transform cameraPivotMain;
        public Kingdom[] kingdoms;

        [Space]
        [Header("Public References")]
        public GameObject kingdomPointPrefab;

        public GameObject kingdomButtonPrefab;
        public Transform modelTransform;
        public Transform kingdomButtonsContainer;

        [Space]
        [Header("Tween Settings")]
        public float lookDuration;

        public Ease lookEase;

        [Space]
        public Vector2 visualOffset;

        [Space]
        [Header("Feel Event")]
        [SerializeField]
        private bool useFeelEvent;

        public Kingdom tutorialSettings;

        public Kingdom currenLevelSelected;

        [Header("Achivements")]
        [SerializeField] GameObject[] getAchievement;
        InteractionFeelComponent _interactionFeelComponent;
        public FollowTarget followTargetAction;
        /// <summary>
        /// isEnter stays true only until the first auto-selection after ManualEnable.
        /// </summary>
        bool isEnter;
        int lastLevelTemp;

        private void Awake()
        {
            if (useFeelEvent)
            {
                _interactionFeelComponent = GetComponent<InteractionFeelComponent>();
            }

            // The first instance wins; later ones leave the existing static in place.
            if (Instance == null)
            {
                Instance = this;
            }

            foreach (var item in getAchievement)
            {
                item.SetActive(false);
            }

            // SceneActionsManager.Instance must already exist when this runs; in the tutorial the
            // selection starts on the tutorial settings.
            if (SceneActionsManager.Instance.useTutorial)
            {
                currenLevelSelected = tutorialSettings;
            }
        }

        private void OnDisable()
        {
            CleanUp();
        }

        private void OnApplicationQuit()
        {
            // Drops the levelData reference on every kingdom's config at quit.
            foreach (var kingdom in kingdoms)
            {
                kingdom.configLevel.levelData = null;
            }
        }


        private void OnDrawGizmos()
        {
        }

        public void ManualEnable(Kingdom[] data, int lastSelected)
        {
            CleanUp();
            isEnter = true;
            lastLevelTemp = lastSelected;
            // A fresh array is copied, so CleanUp's Array.Clear later empties this copy and not
            // the caller's data.
            kingdoms = new Kingdom[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                kingdoms[i] = data[i];
            }
            

            foreach (var kingdom in kingdoms)
                SpawnKingdomPoint(kingdom);
            
            LoadDataLevels();
        }

        void LoadDataLevels()
        {
            foreach (var kingdom in kingdoms)
            {
                InterfaceManagerBk.Instance.UpdateLevelInfo(kingdom.configLevel);
            }

            // The status check runs 0.1 s later, after the info updates above, and reads each
            // config's levelData, which must be set by then.
            Invoke(nameof(CheckStatusReadyDisplay),0.1f);
        }

        private void CheckStatusReadyDisplay()
        {
            // The loop runs over the icon count, which equals kingdoms.Length because CleanUp
            // emptied the lists and each kingdom added one entry.
            for (int i = 0; i < _imageIsReady.Count; i++)
            {
                if (kingdoms[i].configLevel.levelData.currentLockStatus == StatusLock.Lock)
                {
                    _imageIsLock[i].SetActive(true);
                    _imageIsPerfect[i].SetActive(false);
                    _imageIsReady[i].SetActive(false);
                    _imageIsNotReady[i].SetActive(false);
                }
                else
                {
                    _imageIsLock[i].SetActive(false);
                    if (kingdoms[i].configLevel.levelData.isPerfectTake)
                    {
                        // A perfect level shows only the perfect icon; its ready and not-ready
                        // icons keep whatever state they had before.
                        _imageIsPerfect[i].SetActive(true);
                    }
                    else
                    {
                        _imageIsPerfect[i].SetActive(false);
                        
                        if (kingdoms[i].configLevel.levelData.isComplete)
                        {
                            _imageIsReady[i].SetActive(true);
                            _imageIsNotReady[i].SetActive(false);
                        }
                        else
                        {
                            _imageIsReady[i].SetActive(false);
                            _imageIsNotReady[i].SetActive(true);
                            
                            // Only the first incomplete, unlocked level reached in order is
                            // auto-selected; with states complete, complete, incomplete, the third
                            // one is selected.
                            if (isEnter)
                            {
                                SetSelect(i);
                                isEnter = false;
                                lastLevelTemp = i;
                            }
                        }
                    }
                        
                    _imageIsLock[i].SetActive(false);
                }
            }
        }

        public void SetSelect(int id)
        {
            LookAtKingdom(kingdoms[id]);
            // Button children are in the same order as kingdoms, so the child at id is that
            // kingdom's button.
            EventSystem.current.SetSelectedGameObject(kingdomButtonsContainer.GetChild(id).gameObject);
        }

        private void SpawnKingdomPoint(Kingdom k)
        {
            var spawnedPoint = Instantiate(kingdomPointPrefab, modelTransform);
            pointsCreated.Add(spawnedPoint);
            // Latitude tilts around the local X axis and negated longitude turns around Y, plus
            // visualOffset; x = 30 and y = 10 with no offset give angles (10, -30, 0).
            spawnedPoint.transform.localEulerAngles = new Vector3(k.y + visualOffset.y, -k.x - visualOffset.x, 0);
            // The marker's first child is what FollowTarget tracks once this kingdom is selected.
            k.visualPoint = spawnedPoint.transform.GetChild(0);

            k.configLevel.CheckStatus();
            
            SpawnKingdomButton(k);
        }


        private void SpawnKingdomButton(Kingdom k)
        {
            // The button prefab must carry Button, KingdomButton and ScenePartialLoad components.
            var spawnedButton = Instantiate(kingdomButtonPrefab, kingdomButtonsContainer)
                .GetComponent<UnityEngine.UI.Button>();
            buttonsCreated.Add(spawnedButton.gameObject);

            // The lambda captures this kingdom, so each button selects its own entry.
            spawnedButton.onClick.AddListener(() => LookAtKingdom(k));

            var kingdomButton = spawnedButton.GetComponent<KingdomButton>();
            kingdomButton.textLevel.text = k.configLevel.displayName;
            _imageIsReady.Add(kingdomButton.isReady);
            _imageIsNotReady.Add(kingdomButton.isNotReady);
            _imageIsPerfect.Add(kingdomButton.isPerfect);
            _imageIsLock.Add(kingdomButton.isLock);
            
            spawnedButton.gameObject.GetComponent<ScenePartialLoad>().sceneAssetReference = k.configLevel.assetScene;
            // The kingdom keeps a reference to its button's AutoSceneLoadAndActive.
            k.autoSceneLoad = spawnedButton.gameObject.GetComponent<AutoSceneLoadAndActive>();
        }

        private void LookAtKingdom(Kingdom k)
        {
            InterfaceManagerBk.Instance.SetLevelMode(k.configLevel.ModeLevelState);
            InterfaceManagerBk.Instance.SetLevelRule(k.configLevel.RuleLevel);
            followTargetAction.target = k.visualPoint;

            if (useFeelEvent)
            {
                _interactionFeelComponent.FeelEvent();
            }

            k.configLevel.CheckStatus();
            currenLevelSelected = k;
            
            InterfaceManagerBk.Instance.UpdateLevelInfo(k.configLevel);
            // All achievement icons are hidden first; then icon i shows whether the level's
            // achievement i has been retrieved, so getAchievement needs at least as many entries.
            foreach (var item in getAchievement)
            {
                item.SetActive(false);
            }
            for (int i = 0; i < currenLevelSelected.configLevel.achievementComponentLevel.Length; i++)
            {
                AchievementManager.Instance.LoadAchievement(currenLevelSelected.configLevel.achievementComponentLevel[i]);
                bool retrived = currenLevelSelected.configLevel.achievementComponentLevel[i].achievementInventory.retrieved;
                getAchievement[i].SetActive(retrived);
            }
            
            // The first kingdom with the same levelName sets the stored index; with no match,
            // lastSelected is left unchanged.
            for (int i = 0; i < kingdoms.Length; i++)
            {
                if (kingdoms[i].configLevel.levelName == k.configLevel.levelName)
                {
                    MilestoneAreaManager.Instance.currentSelected.lastSelected = i;
                    return;
                }
            }
        }

        private void CleanUp()
        {
            _imageIsReady.Clear();
            _imageIsNotReady.Clear();
            _imageIsPerfect.Clear();
            _imageIsLock.Clear();

            // Entries are set to null while the array keeps its length.
            Array.Clear(kingdoms,0,kingdoms.Length );
            foreach (var k in pointsCreated) Destroy(k);

            foreach (var k in buttonsCreated) Destroy(k);
        }
    }


    [Serializable]
    public class Kingdom
    {
        public MilestoneStatusSo configLevel;

        /// <summary>
        /// x acts as longitude in degrees and y as latitude, limited to ±89.
        /// </summary>
        [Range(-180f, 180f)]
        public float x;

        [Range(-89, 89f)]
        public float y;

        /// <summary>
        /// Both hidden fields are filled at runtime by SpawnKingdomPoint and SpawnKingdomButton.
        /// </summary>
        [HideInInspector]
        public Transform visualPoint;

        [HideInInspector]
        public AutoSceneLoadAndActive autoSceneLoad;
    }
}
