/*
 * Drives the game's user interface as a single scene instance that others reach through the static
 * Instance property. Once ManualOnEnable subscribes it to GameManagerShip's general and gameplay
 * state events, each state change turns off the panel that was showing and turns on the one for
 * the new state. Button handlers pass requests back to GameManagerShip, LevelSystemManager or the
 * selected level in KingdomSelect, so a tap comes back as a state event that switches the panels.
 * Restart and lobby requests can first go through ConfirmationDialog. Other public methods set
 * level info, rule icons, profile photos, coin rewards and the energy gauge directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild.CollectingAnimation;
using RaldaLor.Scripts.GeneralSystem.MilestoneBuild;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.GeneralSystem.RuleSystemBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild;
using RaldaLor.Scripts.UtilsBuild;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class InterfaceManagerBk : MonoBehaviour, IGameManager
    {
        private bool _isDev;

        [Header("Dev")] [SerializeField] private InteractionFeelComponent devComponents;

        [Header("Actions")] [SerializeField] private InteractionFeelComponent startGameComponents;

        [SerializeField] private InteractionFeelComponent restartGameComponents;

        [SerializeField] private InteractionFeelComponent pauseGameComponents;

        [SerializeField] private InteractionFeelComponent resumeGameComponents;

        [SerializeField] private InteractionFeelComponent endGameComponents;

        [SerializeField] private InteractionFeelComponent completeGameComponents;

        [SerializeField] private InteractionFeelComponent closeGameComponents;

        [SerializeField] private InteractionFeelComponent settingsGameComponents;

        [SerializeField] private InteractionFeelComponent lobbyWorldGameComponents;

        [SerializeField] private InteractionFeelComponent lobbyGameComponents;

        [SerializeField] private InteractionFeelComponent gameplayGameComponents;

        [SerializeField] private InteractionFeelComponent shipSelectorComponents;

        /// <summary>
        /// The last state applied by ChangeStateGeneral and ChangeStateGameplay, so a repeated
        /// event for the same state is ignored.
        /// </summary>
        public GameManagerStateGeneral currentStateGeneral;
        public GameManagerStateGameplay currentStateGameplay;

        /// <summary>
        /// The panel enabled for the current gameplay or general state; the next state change
        /// disables it before enabling a new one.
        /// </summary>
        public InteractionFeelComponent currentActionGameplay;
        public InteractionFeelComponent currentActionGeneral;

        [Header("=====================LOBBY SELECTOR COMPONENTS ===================")] [SerializeField]
        private TextMeshProUGUI textLevelInfo;

        [SerializeField] private InteractionFeelComponent isUnlockComponents;
        [SerializeField] private Image isCompleteImage;
        [SerializeField] private Image isSpecialImage;
        [SerializeField] private Image isAllObjectImage;

        /// <summary>
        /// Shown only for levels whose modeUnlock is NotAvailable, as set by UpdateLevelInfo.
        /// </summary>
        [SerializeField] private InteractionFeelComponent isAvailableLevel;
        [SerializeField] private InteractionFeelComponent isLockComponents;

        [Header("===================== SETTINGS ===================")]

        [Header("======== AUDIO ===========")]

        [Header("======== MASTER AUDIO ===========")]
        [SerializeField] private GameObject[] audioEnableMaster;

        [SerializeField] private GameObject[] audioDisableMaster;

        [Header("====================SHIP STATUS ========")]
        [SerializeField] private GameObject[] returnToSecureZone;

        [Header("======== MILESTONE SETTINGS ===========")]
        [SerializeField] private TextMeshProUGUI textMilestoneStatus;

        [Header("========  ADS ACTIONS ===========")]
        [SerializeField] private GameObject videoRewardedMainScreenButton;

        [Header("MILESTONE STATUS")] [SerializeField]
        private InteractionFeelComponent feelWithArrived;

        [SerializeField] private InteractionFeelComponent feelWithComplete;

        [Header("SELECTOR PLAYER")] [SerializeField]
        private InteractionFeelComponent playerSelection;

        [SerializeField] private InteractionFeelComponent canUseShip;
        [SerializeField] private InteractionFeelComponent cannotUseShip;

        [Header("LOADING ASSET")] public InteractionFeelComponent loadingAssets;

        [Header("Reward Windows")] public GameObject rewardsWindows;

        [Header("Profile Data ")] [SerializeField]
        private Image[] containerProfilePhoto;

        [SerializeField] private Transform containerPhoto;
        /// <summary>
        /// The number of sprites here sets how many photo containers LoadAllPhoto builds, and
        /// currentPhotoSelected indexes into it.
        /// </summary>
        [SerializeField] private Sprite[] profilePhotosPlayer;
        /// <summary>
        /// Addressable prefab for one photo container; LoadAllPhoto instantiates it once and clones
        /// that instance for the rest.
        /// </summary>
        [SerializeField] private AssetReference prefabContainerPhoto;

        /// <summary>
        /// Panels that ResetLevel turns back on for a new run.
        /// </summary>
        public GameObject[] startTravelPanels;

        [Header("Mode Level state ======== ")] [SerializeField]
        private TextMeshProUGUI textTimeInLevel;

        [SerializeField] private GameObject timerComponentsLevel;

        [Header("====== LOADING LEVELS ======= ")]
        [SerializeField]
        private InteractionFeelLite loadingLevelComponent;

        [Header("========== ON GAMEPLAY START ======")] [SerializeField]
        private GameObject onComponentOnStartLevel;

        [SerializeField] private GameObject onComponentOnStartLevelLoading;

        [Header("========== Unknown ======")] public GameObject loadingGameObject;

        [Header("=========== SET MODE LEVEL ===========")]
        [SerializeField]
        private Image containerModeSelector;

        [SerializeField] private Sprite modeByCompleteIco;
        [SerializeField] private Sprite modeByTimeIco;
        [HideInInspector] public int quantityToRestart;
        /// <summary>
        /// Set by EnterLevel so it loads the level only once, and cleared when the Lobby or
        /// LobbyWorldSelector state is entered.
        /// </summary>
        private bool _blockRenterLevel;
        /// <summary>
        /// Holds every photo container made by LoadAllPhoto, the addressable instance first and
        /// then its clones, so UnloadAllPhoto can destroy them.
        /// </summary>
        private List<GameObject> _prefabContainerPhotoCreated = new List<GameObject>();
        /// <summary>
        /// Index into profilePhotosPlayer used by UpdatePhotoProfile; it must lie between zero and
        /// the array length minus one, or the sprite lookup throws.
        /// </summary>
        [HideInInspector] public int currentPhotoSelected;

        /// <summary>
        /// Assigned in Awake by the first instance to wake; a later duplicate logs an error and
        /// leaves this value pointing at the first.
        /// </summary>
        public static InterfaceManagerBk Instance { get; set; }

        [Header("===================== ANIMTION COLLECTING ============== ")] [SerializeField]
        private GameObject componentCollectAnimation;

        /// <summary>
        /// Destination and counter label used by the coin animation that GainProToCoins starts.
        /// </summary>
        [SerializeField] private Transform locationEnd;

        [SerializeField] private TextMeshProUGUI textCollect;

        [Header("=========== RULE  MODE LEVEL ===========")]
        [SerializeField]
        private GameObject canUseTurbo;

        [SerializeField] private GameObject canUseHyperDash;
        [SerializeField] private GameObject canUseSlowDown;
        [SerializeField] private GameObject canUseGas;
        [SerializeField] private GameObject canUseOxygen;


        [Header("================== ENERGY ============================")] [SerializeField]
        private TextMeshProUGUI[] indicatorEnergy;

        [SerializeField] private Image[] percentageEnergy;
        /// <summary>
        /// Exactly one of these two is shown: maxEnergy when energy is at least 100, enoughEnergy
        /// below that.
        /// </summary>
        [SerializeField] private GameObject maxEnergy;

        [SerializeField] private GameObject enoughEnergy;

        #region Methods

        /// <summary>
        /// Registers the singleton and checks that the listed serialized panels are assigned; the
        /// dev panel is enabled only when _isDev is set.
        /// </summary>
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                // The duplicate still runs the checks below, but Instance keeps pointing at the
                // first object.
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
            }

            Helpers.ValidateComponents(devComponents, nameof(devComponents), gameObject);
            Helpers.ValidateComponents(startGameComponents, nameof(startGameComponents), gameObject);
            Helpers.ValidateComponents(restartGameComponents, nameof(restartGameComponents), gameObject);
            Helpers.ValidateComponents(pauseGameComponents, nameof(pauseGameComponents), gameObject);
            Helpers.ValidateComponents(resumeGameComponents, nameof(resumeGameComponents), gameObject);
            Helpers.ValidateComponents(endGameComponents, nameof(endGameComponents), gameObject);
            Helpers.ValidateComponents(closeGameComponents, nameof(closeGameComponents), gameObject);
            Helpers.ValidateComponents(settingsGameComponents, nameof(settingsGameComponents), gameObject);
            Helpers.ValidateComponents(lobbyWorldGameComponents, nameof(lobbyWorldGameComponents), gameObject);
            Helpers.ValidateComponents(lobbyGameComponents, nameof(lobbyGameComponents), gameObject);
            Helpers.ValidateComponents(completeGameComponents, nameof(completeGameComponents), gameObject);
            Helpers.ValidateComponents(shipSelectorComponents, nameof(shipSelectorComponents), gameObject);
            Helpers.ValidateComponents(isLockComponents, nameof(isLockComponents), gameObject);
            Helpers.ValidateComponents(isUnlockComponents, nameof(isUnlockComponents), gameObject);

            if (_isDev)
            {
                devComponents.EnableAction();
            }
        }

        /// <summary>
        /// Event subscription happens here rather than in Unity's OnEnable, so
        /// GameManagerShip.Instance must already exist when this is called. Each call adds one
        /// handler per event, and OnDisable removes one.
        /// </summary>
        public void ManualOnEnable()
        {
            GameManagerShip.Instance.OnStateGeneral += ChangeStateGeneral;
            GameManagerShip.Instance.OnStateGameplay += ChangeStateGameplay;
            RewardLogic();
        }

        /// <summary>
        /// While the tutorial is in use, the rewards window is left as it is; otherwise it is
        /// shown.
        /// </summary>
        private void RewardLogic()
        {
            if (SceneActionsManager.Instance.useTutorial) { return; }
            rewardsWindows.SetActive(true);
        }

        /// <summary>
        /// Swaps the gameplay panel. For example, moving from Pause to Resume disables
        /// pauseGameComponents, enables resumeGameComponents and records it as the current panel.
        /// </summary>
        private void ChangeStateGameplay(GameManagerStateGameplay state)
        {
            // A repeated event for the state already shown would disable and re-enable the same
            // panel, so it is skipped.
            if (state == currentStateGameplay)
            {
                return;
            }

            // This must run before the switch, because SetCurrentGameplay overwrites
            // currentActionGameplay with the new panel.
            DisableCurrentGameplay();

            switch (state)
            {
                case GameManagerStateGameplay.Start:
                    startGameComponents.EnableAction();
                    SetCurrentGameplay(startGameComponents);

                    // Starting a run hides the return-to-secure-zone indicators.
                    ReturnZoneState(false);
                    break;

                case GameManagerStateGameplay.Restart:
                    restartGameComponents.EnableAction();
                    SetCurrentGameplay(restartGameComponents);

                    break;

                case GameManagerStateGameplay.End:
                    endGameComponents.EnableAction();
                    SetCurrentGameplay(endGameComponents);
                    break;

                case GameManagerStateGameplay.Pause:
                    pauseGameComponents.EnableAction();
                    SetCurrentGameplay(pauseGameComponents);
                    break;

                case GameManagerStateGameplay.Resume:
                    resumeGameComponents.EnableAction();
                    SetCurrentGameplay(resumeGameComponents);
                    break;

                case GameManagerStateGameplay.CompleteLevel:
                    completeGameComponents.EnableAction();
                    SetCurrentGameplay(completeGameComponents);
                    break;

                // None disables the previous panel but enables nothing; currentActionGameplay
                // still points at that panel, so the next change disables it again.
                case GameManagerStateGameplay.None:
                    break;

                default:
                    // The previous panel has already been disabled, but currentStateGameplay is
                    // not updated when this throws.
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }

            currentStateGameplay = state;
        }

        /// <summary>
        /// Works like ChangeStateGameplay but for the outer screens (lobby, world selector,
        /// gameplay, settings), using currentActionGeneral.
        /// </summary>
        private void ChangeStateGeneral(GameManagerStateGeneral state)
        {
            if (state == currentStateGeneral)
            {
                return;
            }

            DisableCurrentGeneral();

            switch (state)
            {
                case GameManagerStateGeneral.Lobby:
                    lobbyGameComponents.EnableAction();
                    SetCurrentGeneral(lobbyGameComponents);

                    // Going back to the lobby hides both finish panels and the start panel. It
                    // also clears the guard so EnterLevel can load a level again.
                    FinishPartyInterface(false, false);
                    startGameComponents.DisableAction();
                    _blockRenterLevel = false;
                    break;

                case GameManagerStateGeneral.LobbyWorldSelector:
                    lobbyWorldGameComponents.EnableAction();
                    SetCurrentGeneral(lobbyWorldGameComponents);
                    _blockRenterLevel = false;
                    break;

                case GameManagerStateGeneral.Gameplay:
                    gameplayGameComponents.EnableAction();
                    SetCurrentGeneral(gameplayGameComponents);
                    break;

                case GameManagerStateGeneral.Settings:
                    settingsGameComponents.EnableAction();
                    SetCurrentGeneral(settingsGameComponents);
                    break;


                // These states turn off the current screen panel without showing a new one;
                // currentActionGeneral keeps its old reference.
                case GameManagerStateGeneral.Initialization:
                case GameManagerStateGeneral.Loading:
                case GameManagerStateGeneral.Selection:
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }

            currentStateGeneral = state;
        }

        /// <summary>
        /// Undoes ManualOnEnable, so the two handlers stop receiving state events while this object
        /// is disabled.
        /// </summary>
        private void OnDisable()
        {
            GameManagerShip.Instance.OnStateGeneral -= ChangeStateGeneral;
            GameManagerShip.Instance.OnStateGameplay -= ChangeStateGameplay;
        }

        public void StartGame()
        {
            GameManagerShip.Instance.StartGame();
        }

        /// <summary>
        /// Without asking, this restarts straight away. Otherwise the restart runs only if the
        /// dialog answers yes.
        /// </summary>
        public void RestartGame(bool canAsk)
        {
            if (!canAsk) { GameManagerShip.Instance.RestartGame(false); return; }

            // The handler is attached just before the dialog opens; ConfirmRestartGame removes it
            // after either answer, so each question triggers it once.
            ConfirmationDialog.Instance.Callback += ConfirmRestartGame;
            ConfirmationDialog.Instance.Show("Restart Game", "Do you want to restart?");
        }

        /// <summary>
        /// Called with the dialog's answer. Only a yes restarts, and a no is logged.
        /// </summary>
        private void ConfirmRestartGame(bool state)
        {
            if (state)
            {
                GameManagerShip.Instance.RestartGame(false);
            }
            else
            {
                GameLog.LogMessage("Restart Game Cancel", gameObject);
            }

            // Runs after both answers, so the next RestartGame(true) does not leave a second
            // handler attached.
            ConfirmationDialog.Instance.Callback -= ConfirmRestartGame;
        }

        public void EndGame()
        {
            GameManagerShip.Instance.EndGame();
        }

        public void CompleteLevelGame()
        {
            GameManagerShip.Instance.CompleteLevelGame();
        }

        public void PauseGame()
        {
            GameManagerShip.Instance.PauseGame();
        }

        public void ResumeGame()
        {
            GameManagerShip.Instance.ResumeGame();
        }

        public void SettingsGame()
        {
            GameManagerShip.Instance.SettingsGame();            
        }
        
        /// <summary>
        /// Same confirm flow as RestartGame. With canAsk false, it goes straight to the
        /// parameterless overload.
        /// </summary>
        public void LobbyGame(bool canAsk)
        {
            if (!canAsk) { LobbyGame(); return; }

            ConfirmationDialog.Instance.Callback += ConfirmLobbyGame;
            ConfirmationDialog.Instance.Show("Go to lobby", "Do you want to go to the lobby?");
        }

        /// <summary>
        /// Only a yes moves to the lobby. A no does nothing except detach this handler.
        /// </summary>
        private void ConfirmLobbyGame(bool state)
        {
            if (state)
            {
                LobbyGame();
            }

            ConfirmationDialog.Instance.Callback -= ConfirmLobbyGame;
        }

        public void LobbyGame()
        {
            GameManagerShip.Instance.LobbyGame();
        }

        public void LobbyWorldGame()
        {
            GameManagerShip.Instance.LobbyWorldGame();
        }

        public void BackToMainMenu()
        {
            GameManagerShip.Instance.BackToMainMenu();
        }

        public void SelectorShip()
        {
            // Fires the ship selector panel's event with argument 0.
            shipSelectorComponents.FeelEvent(0);
        }

        /// <summary>
        /// Toggles a plain GameObject, whereas LoadingLevel goes through the InteractionFeelLite
        /// component.
        /// </summary>
        public void LoadingScreen(bool state)
        {
            loadingGameObject.SetActive(state);
        }

        public void LoadingLevel(bool state)
        {
            loadingLevelComponent.ExecuteFeeling(state);
        }

        #endregion

        public void CloseGame(bool open, bool confirm) { }

        #region ManageActions

        /// <summary>
        /// Only records the panel. The caller enables it first, and the next state change disables
        /// it through DisableCurrentGeneral.
        /// </summary>
        private void SetCurrentGeneral(InteractionFeelComponent component)
        {
            currentActionGeneral = component;
        }

        private void DisableCurrentGeneral()
        {
            // Before the first state change nothing has been shown yet, so there is nothing to
            // disable.
            if (currentActionGeneral != null)
            {
                currentActionGeneral.DisableAction();
            }
        }

        private void SetCurrentGameplay(InteractionFeelComponent component)
        {
            currentActionGameplay = component;
        }

        /// <summary>
        /// The null check covers the first gameplay state change, when no gameplay panel has been
        /// recorded.
        /// </summary>
        private void DisableCurrentGameplay()
        {
            if (currentActionGameplay != null)
            {
                currentActionGameplay.DisableAction();
            }
        }

        #endregion


        public void StartTravel()
        {
            LevelSystemManager.Instance.StartTravel();
        }

        /// <summary>
        /// This is guarded so repeated taps load the level only once. The guard is cleared when
        /// the lobby or the world selector is entered again.
        /// </summary>
        public void EnterLevel()
        {
            if (_blockRenterLevel) return;
            _blockRenterLevel = true;

            // The selected level's rule flags are pushed to the gameplay controls before the lobby
            // scene is unloaded.
            ValidateRuleLevelGame();

            // The unload is not awaited, so the steps below run while the lobby scene is still
            // unloading.
            SceneManager.UnloadSceneAsync("LobbyScene");

            // GameManagerShip takes its level name from the level selected in KingdomSelect, so a
            // level must be selected before this runs.
            GameManagerShip.Instance.level =
                KingdomSelect.Instance.currenLevelSelected.configLevel.levelName;
            // Each entry counts as an attempt on the selected level's data, saved with it.
            KingdomSelect.Instance.currenLevelSelected.configLevel.levelData.quantityIntent++;
            // The incremented attempt count is saved right away. For example, a level entered
            // twice in a row has quantityIntent two higher than before.
            KingdomSelect.Instance.currenLevelSelected.configLevel.SaveStatus();
            KingdomSelect.Instance.currenLevelSelected.autoSceneLoad.enabled = true;
            // Opens the player selection panel, the same as EnterSelectorPlayer.
            playerSelection.FeelEvent(0);
        }

        /// <summary>
        /// Copies the five rule flags of the selected level into InterfaceGameplayControls, so only
        /// the allowed gameplay controls are enabled. SetLevelRule applies the same flags to the
        /// lobby icons.
        /// </summary>
        private void ValidateRuleLevelGame()
        {
            RuleLevel rule = KingdomSelect.Instance.currenLevelSelected.configLevel.RuleLevel;

            InterfaceGameplayControls.Instance.ModifiedTurbo(rule.canUseTurbo);
            InterfaceGameplayControls.Instance.ModifiedSlowDown(rule.canUseSlowDown);
            InterfaceGameplayControls.Instance.ModifiedHyperDash(rule.canUseHyperDash);
            InterfaceGameplayControls.Instance.ModifiedGasIndicator(rule.canUseGas);
            InterfaceGameplayControls.Instance.ModifiedOxygenIndicator(rule.canUseOxygen);
        }

        public void EnterSelectorPlayer()
        {
            playerSelection.FeelEvent(0);
        }

        /// <summary>
        /// Shows the asset loading panel on true and hides it on false.
        /// </summary>
        public void LoadingAssetProcess(bool state)
        {
            if (state)
            {
                loadingAssets.EnableAction();
                return;
            }

            loadingAssets.DisableAction();
        }

        public void NextAssetPlayer()
        {
        }

        public void PriorAssetPlayer()
        {
        }

        /// <summary>
        /// The two panels are always set opposite each other, so exactly one shows whether the ship
        /// can be used.
        /// </summary>
        public void CanUseShip(bool state)
        {
            if (state)
            {
                canUseShip.EnableAction();
                cannotUseShip.DisableAction();
                return;
            }

            canUseShip.DisableAction();
            cannotUseShip.EnableAction();
        }

        /// <summary>
        /// For example, a level whose modeUnlock is not NotAvailable and whose saved status is
        /// Unlock shows the unlock panel and hides the lock and availability panels.
        /// </summary>
        public void UpdateLevelInfo(MilestoneStatusSo infoMilestoneLevel)
        {
            textLevelInfo.text = infoMilestoneLevel.levelInfo;

            // The level is available here, so the lock or unlock panel follows the saved
            // lock status. A level that is not available always shows the lock panel along with the
            // availability panel.
            if (infoMilestoneLevel.modeUnlock != ModeUnlock.NotAvailable)
            {
                isAvailableLevel.DisableAction();

                if (infoMilestoneLevel.levelData.currentLockStatus == StatusLock.Unlock)
                {
                    isUnlockComponents.EnableAction();
                    isLockComponents.DisableAction();
                }
                else
                {
                    isUnlockComponents.DisableAction();
                    isLockComponents.EnableAction();
                }
            }
            else
            {
                isAvailableLevel.EnableAction();
                isUnlockComponents.DisableAction();
                isLockComponents.EnableAction();
            }
        }

        #region Update Ship Gameplay Status

        /// <summary>
        /// Sets every return-to-secure-zone indicator to the same visibility.
        /// </summary>
        public void ReturnZoneState(bool state)
        {
            foreach (var returnZone in returnToSecureZone)
            {
                returnZone.SetActive(state);
            }
        }

        #endregion

        public void SetTextMilestoneOnUiGameplay(string text)
        {
            textMilestoneStatus.text = text;
        }


        #region Profile Photo

        /// <summary>
        /// Builds one container per profile photo. The first comes from the addressable prefab and
        /// the rest are clones of it, so with six sprites there is one load and five clones.
        /// </summary>
        public async Task LoadAllPhoto()
        {
            var data = prefabContainerPhoto.InstantiateAsync();
            // The load finishes before cloning, because data.Result is the object the clones copy.
            await data.Task;
            _prefabContainerPhotoCreated.Add(data.Result);
            // SetParent keeps world position here, so the container moves under containerPhoto
            // without being placed at the parent's origin.
            data.Result.GetComponent<RectTransform>().SetParent(containerPhoto);

            // The loop runs Length minus one times because the addressable instance already counts
            // as the first container. With an empty sprite array, that one container is still
            // made.
            for (int i = 0; i < profilePhotosPlayer.Length - 1; ++i)
            {
                // Clones are made at the origin with no parent and then parented under
                // containerPhoto below.
                var instance = Instantiate(data.Result, Vector3.zero, Quaternion.identity);
                _prefabContainerPhotoCreated.Add(instance);

                instance.GetComponent<RectTransform>().SetParent(containerPhoto);
            }
        }

        /// <summary>
        /// Releases the addressable reference, then destroys each container recorded by
        /// LoadAllPhoto, clones included.
        /// </summary>
        private void UnloadAllPhoto()
        {
            prefabContainerPhoto.ReleaseAsset();
            for (int i = 0; i < _prefabContainerPhotoCreated.Count; ++i)
            {
                Destroy(_prefabContainerPhotoCreated[i]);
            }
        }

        /// <summary>
        /// The chosen index is saved to the profile first, then every profile image shows that
        /// sprite.
        /// </summary>
        public void UpdatePhotoProfile()
        {
            ProfileDataManager.Instance.SetImageProfile(currentPhotoSelected);
            foreach (var profileContainer in containerProfilePhoto)
            {
                profileContainer.sprite = profilePhotosPlayer[currentPhotoSelected];
            }
        }

        #endregion

        /// <summary>
        /// The two flags are independent. The lobby calls this with false and false to hide both
        /// the arrived and the complete panels.
        /// </summary>
        public void FinishPartyInterface(bool finishEvent, bool completeFinishEvent)
        {
            if (finishEvent)
            {
                feelWithArrived.EnableAction();
            }
            else
            {
                feelWithArrived.DisableAction();
            }

            if (completeFinishEvent)
            {
                feelWithComplete.EnableAction();
            }
            else
            {
                feelWithComplete.DisableAction();
            }
        }

        /// <summary>
        /// The count, destination and label are stored in static fields of CollectingEntities,
        /// shared by every user of that class. The animation object is turned on only after they
        /// are set.
        /// </summary>
        public void SetAnimationCoin(int countTo, Transform location, TextMeshProUGUI text)
        {
            CollectingEntities.QuantityToCollect = countTo;
            CollectingEntities.EndLocation = location;
            CollectingEntities.textCoin = text;
            componentCollectAnimation.SetActive(true);
        }

        public void ShowVideoRewarded()
        {
        }

        public void ShowBanner(int position)
        {
        }

        public void HideBanner()
        {
        }

        /// <summary>
        /// Takes the rewarded-ad result. A success plays a 50-coin animation towards locationEnd
        /// and credits 50 coins to the profile under "ads", and the two amounts are separate
        /// literals.
        /// </summary>
        public void GainProToCoins(bool result)
        {
            if (result)
            {
                SetAnimationCoin(50, locationEnd, textCollect);
                ProfileDataManager.Instance.AddProtoCoins(50, "ads");
                Debug.Log("GANO");
            }
            else
            {
                Debug.Log("NO GANO");
            }
        }

        /// <summary>
        /// Shows the rewarded video button on the main screen only while state is true.
        /// </summary>
        public void StateVideoLoad(bool state)
        {
            videoRewardedMainScreenButton.SetActive(state);
        }

        /// <summary>
        /// The two start-of-level objects are always opposite each other: the loading one shows
        /// while state is false.
        /// </summary>
        public void WhileLoadingPlayer(bool state)
        {
            onComponentOnStartLevel.SetActive(state);
            onComponentOnStartLevelLoading.SetActive(!state);
        }

        /// <summary>
        /// The timer objects follow state, but only true starts the timer, using the selected
        /// level's MaxTimeLevel and textTimeInLevel. False only hides them.
        /// </summary>
        public void LevelModeByTime(bool state)
        {
            timerComponentsLevel.SetActive(state);

            if (state)
            {
                LevelSystemManager.Instance.SetPartyByTime(textTimeInLevel,
                    KingdomSelect.Instance.currenLevelSelected.configLevel.MaxTimeLevel);
            }
        }

        /// <summary>
        /// Only Complete and ByTime have icons; any other mode throws and leaves the current
        /// sprite.
        /// </summary>
        public void SetLevelMode(ModeLevel mode)
        {
            switch (mode)
            {
                case ModeLevel.Complete:
                    containerModeSelector.sprite = modeByCompleteIco;
                    break;
                case ModeLevel.ByTime:
                    containerModeSelector.sprite = modeByTimeIco;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }

        /// <summary>
        /// Shows each lobby rule icon exactly when the level's flag for it is true.
        /// </summary>
        public void SetLevelRule(RuleLevel rule)
        {
            canUseTurbo.SetActive(rule.canUseTurbo);
            canUseHyperDash.SetActive(rule.canUseHyperDash);
            canUseSlowDown.SetActive(rule.canUseSlowDown);
            canUseGas.SetActive(rule.canUseGas);
            canUseOxygen.SetActive(rule.canUseOxygen);
        }

        /// <summary>
        /// Prepares the screen for a new run by showing every start travel panel again and hiding
        /// the return-to-secure-zone indicators, as ReturnZoneState(false) does.
        /// </summary>
        public void ResetLevel()
        {
            foreach (var gameObjectStart in startTravelPanels)
            {
                gameObjectStart.gameObject.SetActive(true);
            }

            foreach (var gameObjectStatus in returnToSecureZone)
            {
                gameObjectStatus.SetActive(false);
            }
        }

        public void GetMoreEnergyFromAds()
        {
        }


        /// <summary>
        /// Animates every energy label and fill image over 0.5 seconds in one of three ways: full,
        /// exact, or soft counting. Each fill image tweens from its current fillAmount to energy
        /// divided by 100, through Helpers.UpdateSlow on each step.
        /// </summary>
        public void UpdateEnergyIndicator(bool softCounting)
        {
            // At 100 or more, energy is clamped to 100 in the profile itself. The labels then
            // count from 80 up to 100 and the fill goes to 1.
            if (ProfileDataManager.Instance.profile.energyPower >= 100)
            {
                ProfileDataManager.Instance.profile.energyPower = 100;
                maxEnergy.gameObject.SetActive(true);
                enoughEnergy.gameObject.SetActive(false);
                int actualEnergy = ProfileDataManager.Instance.profile.energyPower - 20;
                foreach (var actualIndicator in indicatorEnergy)
                {
                    // This branch formats with "N0" in the current culture, while the other two
                    // branches use the invariant culture.
                    DOVirtual.Int(actualEnergy, ProfileDataManager.Instance.profile.energyPower, 0.5f,
                        (value) =>
                        {
                            actualIndicator.text =
                                value.ToString("N0", CultureInfo.CurrentCulture) + "/100";
                        });
                }

                foreach (var actualPercent in percentageEnergy)
                {
                    var valueTo = ProfileDataManager.Instance.profile.energyPower / 100f;
                    DOVirtual.Float(actualPercent.fillAmount, valueTo, 0.5f, (valueFrom) =>
                    {
                        Helpers.UpdateSlow(valueFrom, actualPercent);
                    });
                }

                return;
            }

            maxEnergy.gameObject.SetActive(false);
            enoughEnergy.gameObject.SetActive(true);

            // Without soft counting, the tween runs from energy to energy, so the label holds the
            // exact value, such as 45/100, with no visible count.
            if (!softCounting)
            {
                int actualEnergy = ProfileDataManager.Instance.profile.energyPower;
                foreach (var actualIndicator in indicatorEnergy)
                {
                    DOVirtual.Int(actualEnergy, ProfileDataManager.Instance.profile.energyPower, 0.5f,
                        (value) =>
                        {
                            actualIndicator.text =
                                value.ToString(CultureInfo.InvariantCulture) + "/100";
                        });
                }

                foreach (var actualPercent in percentageEnergy)
                {
                    var valueTo = ProfileDataManager.Instance.profile.energyPower / 100f;
                    DOVirtual.Float(actualPercent.fillAmount, valueTo, 0.5f, (valueFrom) =>
                    {
                        Helpers.UpdateSlow(valueFrom, actualPercent);
                    });
                }

                return;
            }


            // Soft counting starts the label 20 below the real value. For example, energy 45
            // counts 25 to 45, and energy 10 counts from -10 to 10.
            int actualEnergyFake = ProfileDataManager.Instance.profile.energyPower - 20;
            foreach (var actualIndicator in indicatorEnergy)
            {
                DOVirtual.Int(actualEnergyFake, ProfileDataManager.Instance.profile.energyPower, 0.5f,
                    (value) =>
                    {
                        actualIndicator.text =
                            value.ToString(CultureInfo.InvariantCulture) + "/100";
                    });
            }

            foreach (var actualPercent in percentageEnergy)
            {
                // For example, energy 45 gives a target fill of 0.45, and that target is the same
                // whether or not soft counting is on.
                var valueTo = ProfileDataManager.Instance.profile.energyPower / 100f;
                DOVirtual.Float(actualPercent.fillAmount, valueTo, 0.5f, (valueFrom) =>
                {
                    Helpers.UpdateSlow(valueFrom, actualPercent);
                });
            }
        }
    }
}
