/*
 * Singleton that runs the game flow as a set of actions such as start, pause, lobby and loading.
 * Each action disables the previous action's InteractionFeelComponent (OnEnter), enables its own,
 * updates the gameplay and general state fields, records its component as currentAction (OnExit)
 * and broadcasts both states through ChangeState. Start disables every action component,
 * broadcasts the initialization state and, one second later, DelayFunctions enters the lobby
 * unless a tutorial is active. Every lobby entry after the first loads LobbyScene additively and
 * unloads the scene named in level.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.GeneralSystem.MilestoneBuild;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow;
using RaldaLor.Scripts.GeneralSystem.SceneBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.SceneManagement;
using Helpers = RaldaLor.Scripts.UtilsBuild.Helpers;

namespace RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships
{
    public class GameManagerShip : MonoBehaviour, IGameManager
    {
        public static GameManagerShip Instance { get; set; }

        /// <summary>
        /// Read by LobbyGame as the name of the scene to unload, and then set to null.
        /// </summary>
        [HideInInspector] public string level;
        
        [Header("Actions")]
        [SerializeField] public InteractionFeelComponent startGameComponents;
        [SerializeField] public InteractionFeelComponent restartGameComponents;
        [SerializeField] public InteractionFeelComponent pauseGameComponents;
        [SerializeField] public InteractionFeelComponent resumeGameComponents;
        [SerializeField] public InteractionFeelComponent endGameComponents;
        [SerializeField] public InteractionFeelComponent completeLevelGameComponents;
        [SerializeField] public InteractionFeelComponent settingsGameComponents;
        [SerializeField] public InteractionFeelComponent lobbyWorldGameComponents;
        [SerializeField] public InteractionFeelComponent lobbyGameComponents;
        [SerializeField] public InteractionFeelComponent closeGameComponents;
        [SerializeField] public InteractionFeelComponent loadingComponents;

        public GameManagerStateGameplay stateGameplayGame;
        public GameManagerStateGeneral stateGeneralGame;

        /// <summary>
        /// The component enabled by the most recent action; the next action's OnEnter disables it.
        /// </summary>
        public InteractionFeelComponent currentAction;
        
        /// <summary>
        /// Both events fire together from ChangeState after every transition, gameplay first.
        /// </summary>
        public Action<GameManagerStateGameplay> OnStateGameplay;
        public Action<GameManagerStateGeneral> OnStateGeneral;
        
        /// <summary>
        /// False until the first LobbyGame call; that first call changes no scenes.
        /// </summary>
        bool hasEnteredLobby;

        void Awake()
        {
            if (Instance == null)
                Instance = this;        
            else
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }

        void Start()
        {
            Helpers.ValidateComponents(startGameComponents, nameof(startGameComponents), gameObject);
            Helpers.ValidateComponents(restartGameComponents, nameof(restartGameComponents), gameObject);
            Helpers.ValidateComponents(pauseGameComponents, nameof(pauseGameComponents), gameObject);
            Helpers.ValidateComponents(resumeGameComponents, nameof(resumeGameComponents), gameObject);
            Helpers.ValidateComponents(endGameComponents, nameof(endGameComponents), gameObject);
            Helpers.ValidateComponents(closeGameComponents, nameof(closeGameComponents), gameObject);
            Helpers.ValidateComponents(settingsGameComponents, nameof(settingsGameComponents), gameObject);
            Helpers.ValidateComponents(lobbyWorldGameComponents, nameof(lobbyWorldGameComponents), gameObject);
            Helpers.ValidateComponents(lobbyGameComponents, nameof(lobbyGameComponents), gameObject);
            Helpers.ValidateComponents(loadingComponents, nameof(loadingComponents), gameObject);

            // With everything disabled and currentAction still null, the first OnEnter has nothing
            // to disable.
            startGameComponents.DisableAction();
            restartGameComponents.DisableAction();
            pauseGameComponents.DisableAction();
            resumeGameComponents.DisableAction();
            endGameComponents.DisableAction();
            closeGameComponents.DisableAction();
            settingsGameComponents.DisableAction();
            lobbyWorldGameComponents.DisableAction();
            lobbyGameComponents.DisableAction();
            loadingComponents.DisableAction();

            stateGeneralGame = GameManagerStateGeneral.Initialization;
            stateGameplayGame =  GameManagerStateGameplay.None;
            
            // Only listeners that subscribed before Start hear this initial broadcast;
            // DelayFunctions adds its listeners later.
            ChangeState();

            // Waits one second before running DelayFunctions.
            Invoke(nameof(DelayFunctions), 1.0f);
        }
        
        public void StartGame()
        {
            // CanChangeState can only reject Resume, so starting is never refused.
            if (!CanChangeState(GameManagerStateGameplay.Start))
                return;
            
            OnEnter();

            startGameComponents.EnableAction();
            currentAction = startGameComponents;

            stateGameplayGame = GameManagerStateGameplay.Start;
            // The only action that moves the general state to Gameplay.
            stateGeneralGame = GameManagerStateGeneral.Gameplay;
            
            OnExit(startGameComponents);
            ChangeState();
        }

        /// <summary>
        /// canAsk is unused.
        /// </summary>
        public void RestartGame(bool canAsk)
        {
            if (!CanChangeState(GameManagerStateGameplay.Restart))
                return;
            
            OnEnter();
            
            // Besides the one component OnEnter disables, every other gameplay action component is
            // switched off, so restarting clears the lot.
            startGameComponents.DisableAction();
            pauseGameComponents.DisableAction();
            resumeGameComponents.DisableAction();
            endGameComponents.DisableAction();
            
            restartGameComponents.EnableAction();

            stateGameplayGame = GameManagerStateGameplay.Restart;
            
            OnExit(restartGameComponents);
            ChangeState();
        }

        public void EndGame()
        {
            if (!CanChangeState(GameManagerStateGameplay.End))
                return;
            
            OnEnter();

            endGameComponents.EnableAction();

            // The general state is left as it was; only the gameplay state changes.
            stateGameplayGame = GameManagerStateGameplay.End;
            
            OnExit(endGameComponents);
            ChangeState();
        }
        
        public void CompleteLevelGame()
        {
            if (!CanChangeState(GameManagerStateGameplay.CompleteLevel))
                return;
            
            OnEnter();

            completeLevelGameComponents.EnableAction();

            stateGameplayGame = GameManagerStateGameplay.CompleteLevel;
            
            OnExit(completeLevelGameComponents);
            ChangeState();
        }
        
        public void PauseGame()
        {
            if (!CanChangeState(GameManagerStateGameplay.Pause))
                return;
            
            OnEnter();

            pauseGameComponents.EnableAction();

            stateGameplayGame = GameManagerStateGameplay.Pause;
            
            OnExit(pauseGameComponents);
            ChangeState();
        }
        
        public void ResumeGame()
        {
            // Refused when the gameplay state is Start, Restart or End. For example, Start then
            // Pause then Resume succeeds, but Resume straight after Start does nothing.
            if (!CanChangeState(GameManagerStateGameplay.Resume))
                return;
            
            OnEnter();

            resumeGameComponents.EnableAction();

            stateGameplayGame = GameManagerStateGameplay.Resume;
            
            OnExit(resumeGameComponents);
            ChangeState();
        }

        /// <summary>
        /// There is no CanChangeState check; the gameplay state is reset to None while the general
        /// state becomes Settings.
        /// </summary>
        public void SettingsGame()
        {
            OnEnter();

            settingsGameComponents.EnableAction();

            stateGameplayGame = GameManagerStateGameplay.None;
            stateGeneralGame = GameManagerStateGeneral.Settings;
            
            OnExit(settingsGameComponents);
            ChangeState();
        }

        /// <summary>
        /// The flag is ignored; the call goes straight to the parameterless LobbyGame.
        /// </summary>
        public void LobbyGame(bool canAsk)
        {
            LobbyGame();
        }
        
        /// <summary>
        /// Only the general state changes; the gameplay state keeps its value.
        /// </summary>
        public void LobbyWorldGame()
        {
            OnEnter();
            
            lobbyWorldGameComponents.EnableAction();

            stateGeneralGame = GameManagerStateGeneral.LobbyWorldSelector;
            
            OnExit(lobbyWorldGameComponents);
            ChangeState();
        }

        /// <summary>
        /// The single &amp; needs both flags to be true to quit. With open alone the close prompt
        /// component is enabled, and otherwise it is disabled; currentAction and the states are
        /// never touched.
        /// </summary>
        public void CloseGame(bool open, bool confirm)
        {
            if (open & confirm)
            {
                Application.Quit();
                return;
            }

            if (open)
            {
                closeGameComponents.EnableAction();
            }
            else
            {
                closeGameComponents.DisableAction();
            }
        }

        /// <summary>
        /// ManualOnEnable runs in every case. When a tutorial is active, the method returns before
        /// the lobby entry and before the two managers subscribe, so they never get OnStateGameplay
        /// from here.
        /// </summary>
        void DelayFunctions()
        {
            InterfaceManagerBk.Instance.ManualOnEnable();
            
            if (SceneActionsManager.Instance.useTutorial)
                return;
            
            // The listeners are added after this call, so DataFlowInterface and LevelSystemManager
            // miss the lobby broadcast and first hear the next transition.
            LobbyGame();
            
            OnStateGameplay += DataFlowInterface.Instance.ChangeGameplay;
            OnStateGameplay += LevelSystemManager.Instance.ChangeState;
        }

        /// <summary>
        /// Gameplay listeners are notified before general-state listeners.
        /// </summary>
        void ChangeState()
        {
            OnStateGameplay?.Invoke(stateGameplayGame);
            OnStateGeneral?.Invoke(stateGeneralGame);
        }

        public void LoadingGame()
        {
            OnEnter();

            loadingComponents.EnableAction();

                    stateGameplayGame = GameManagerStateGameplay.None;
            stateGeneralGame = GameManagerStateGeneral.Loading;

            OnExit(loadingComponents);
            ChangeState();
        }

        /// <summary>
        /// Example: the startup call only sets hasEnteredLobby and enters Lobby. A later call, such
        /// as one from a level, loads LobbyScene on top of the open scenes, starts unloading the
        /// scene named in level and clears level, then enters Lobby.
        /// </summary>
        public void LobbyGame()
        {
            if (hasEnteredLobby)
            {                   
                SceneManager.LoadScene("LobbyScene", LoadSceneMode.Additive);
            }

            if (hasEnteredLobby)
            {
                // The unload runs asynchronously; level is cleared at once, even though the scene
                // may still be unloading.
                SceneManager.UnloadSceneAsync(level);
                level = null;
            }

            hasEnteredLobby = true;
            
            
            OnEnter();
            
            lobbyGameComponents.EnableAction();
            
                    stateGameplayGame = GameManagerStateGameplay.None;
            stateGeneralGame = GameManagerStateGeneral.Lobby;
            
            OnExit(lobbyGameComponents);
            ChangeState();
        }
        
        /// <summary>
        /// Skips OnEnter and OnExit, so currentAction still refers to the component that was just
        /// disabled. Only the general state is set to Lobby; the gameplay state and the loaded
        /// scenes stay as they are.
        /// </summary>
        public void BackToMainMenu()
        {
            // Needs some earlier action to have set currentAction; otherwise this line throws.
            currentAction.DisableAction();
            
            lobbyWorldGameComponents.DisableAction();

            stateGeneralGame = GameManagerStateGeneral.Lobby;
            
            ChangeState();
        }

        /// <summary>
        /// Returns false only for a Resume request while the gameplay state is Start, Restart or
        /// End; every other request returns true.
        /// </summary>
        bool CanChangeState(GameManagerStateGameplay stateGameplay)
        {
            if (stateGameplay == GameManagerStateGameplay.Resume)
            {
                switch (stateGameplayGame)
                {
                    case GameManagerStateGameplay.None:
                        break;
                    case GameManagerStateGameplay.CompleteLevel:
                        break;
                    case GameManagerStateGameplay.Pause:
                        break;
                    case GameManagerStateGameplay.Resume:
                        break;
                    case GameManagerStateGameplay.Start:
                        return false;
                    case GameManagerStateGameplay.Restart:
                        return false;
                    case GameManagerStateGameplay.End:
                        return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Records the component the action just enabled, so the next OnEnter can turn it off.
        /// </summary>
        void OnExit(InteractionFeelComponent component)
        {
            currentAction = component;
        }

        void OnEnter()
        {
            // The null check covers the first action after Start, when nothing has been enabled
            // yet.
            currentAction?.DisableAction();
        }
    }
}
