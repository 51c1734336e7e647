/*
 * Drives scene loading end to end on the test engine. Each test builds its components with Make or
 * the helpers below, advances the engine loop, then checks three things: which scenes are valid
 * and active, which root objects they hold, and the ship manager's state pair. BootObjects
 * supplies the ship manager and a loading screen switched by a lite feel, which the partial-load
 * tests need. PartialLoad registers an Addressables key and a scene builder, so each loaded scene
 * gets one root named after the scene plus "Rock". Zone and Enter stand in for trigger colliders
 * and reuse one collider per tag through _bodies.
 */
using System.Collections.Generic;
using System.Linq;
using RaldaLor.Scripts.GeneralSystem;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions;
using RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.GeneralSystem.MilestoneBuild;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow;
using RaldaLor.Scripts.GeneralSystem.RuleSystemBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild.Loading;
using RaldaLor.Scripts.GeneralSystem.SceneBuild.LoaderSceneBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild.WorldSelector;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>Scene loading: SceneLoader, the Addressables partial load with its loading screen and triggers, the world selector.</summary>
    public class FlowSceneTests : GameTest
    {
        /// <summary>
        /// Set by BootObjects; the partial-load tests read its general and gameplay states after
        /// each load.
        /// </summary>
        private GameManagerShip _ship;
        /// <summary>
        /// Created inactive, so its activeSelf shows whether the loading feel has switched the
        /// screen on.
        /// </summary>
        private GameObject _loadingScreen;

        /// <summary>
        /// Root object names of the named scene, in order; the tests compare it with the builder's
        /// single object, such as ["ReefRock"] for Reef.
        /// </summary>
        private static string[] Roots(string scene) =>
            SceneManager.GetSceneByName(scene).GetRootGameObjects().Select(g => g.name).ToArray();

        /// <summary>The boot objects the partial load talks to: the ship manager and the loading screen.</summary>
        private void BootObjects()
        {
            // The panel map from the out parameter is not needed here.
            _ship = FlowKit.Ship(out _);
            _loadingScreen = Inactive("LoadingScreen");
            // Generic-mode lite feel: ExecuteFeeling(state) switches _loadingScreen on or off.
            var feel = FeelLite(_loadingScreen);
            // Make runs this setup before the manager's Awake and OnEnable, so loadingAction is
            // already in place when it starts.
            Make<LoadingManager>(m => m.loadingAction = feel);
            // One step so the boot components have had a frame before a test adds its loader.
            EngineLoop.Step(0.1f);
        }

        /// <summary>
        /// Maps key to scene for Addressables and registers a builder that creates one root named
        /// scene + "Rock". It then makes a ScenePartialLoad that references the key and owns the
        /// given zones. Calling it again with the same key and scene re-registers both.
        /// </summary>
        private static ScenePartialLoad PartialLoad(string key, string scene, bool canReloaded, params SceneActions[] zones)
        {
            Addressables.RegisterScene(key, scene);
            SceneManager.RegisterSceneBuilder(scene, () => new GameObject(scene + "Rock"));
            return Make<ScenePartialLoad>(p =>
            {
                p.sceneAssetReference = new AssetReference(key);
                p.sceneActionList = zones;
                // canReloaded decides whether the loader survives an unload; the test with false
                // expects the ScenePartialLoad to be destroyed.
                Set(p, "canReloaded", canReloaded);
            });
        }

        /// <summary>
        /// A zone that reacts only to bodies tagged Player and performs action. Trigger mode makes
        /// it fire on trigger entry, unlike the Enabled mode used in the zone-before-loader test.
        /// </summary>
        private static SceneActions Zone(ActionTriggerScene action) => Make<SceneActions>(z =>
        {
            Set(z, "interactionsObjects", new[] { "Player" });
            Set(z, "actionTriggerScene", action);
            Set(z, "modeActive", MoveActiveScene.Trigger);
        });

        /// <summary>
        /// One collider per tag, made on first use, so repeated Enter calls with a tag deliver the
        /// same body.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, Collider> _bodies =
            new System.Collections.Generic.Dictionary<string, Collider>();

        /// <summary>Plays the physics engine's part: a body with the tag enters the zone.</summary>
        private void Enter(SceneActions zone, string tag)
        {
            if (!_bodies.TryGetValue(tag, out Collider body))
                _bodies[tag] = body = new GameObject(tag) { tag = tag }.AddComponent<BoxCollider>();
            // SendMessage calls the zone's OnTriggerEnter with the body, as a physics contact
            // would.
            zone.gameObject.SendMessage("OnTriggerEnter", body);
        }

        /// <summary>
        /// Menu is loaded first so the loader has a scene to unload. The loader auto-loads Arena
        /// additively with an unload of Menu. After the run, Arena must be active with only its
        /// builder root, and Menu must no longer be a valid scene.
        /// </summary>
        [Fact]
        public void SceneLoaderLoadsActivatesAndUnloadsTheOldScene()
        {
            SceneManager.RegisterSceneBuilder("Arena", () => new GameObject("ArenaFloor"));
            // No builder is registered for Menu; it serves only as the scene the loader unloads.
            SceneManager.LoadScene("Menu", LoadSceneMode.Additive);
            EngineLoop.Step(0.1f);

            Make<SceneLoader>(l =>
            {
                Set(l, "nameScene", "Arena");
                Set(l, "autoLoad", true);
                Set(l, "modeLoad", LoadSceneMode.Additive);
                Set(l, "unloadSceneCondition", true);
                Set(l, "nameSceneUnload", "Menu");
            });
            EngineLoop.Run(0.1f);

            Assert.Equal("Arena", SceneManager.GetActiveScene().name);
            Assert.Equal(new[] { "ArenaFloor" }, Roots("Arena"));
            Assert.False(SceneManager.GetSceneByName("Menu").IsValid());
        }

        [Fact]
        public void AutoLoadShowsTheLoadingScreenUntilTheLevelSceneHasStarted()
        {
            BootObjects();
            var partial = PartialLoad("flow-reef", "Reef", true);

            // No step is taken after Make, so the asserts below show what the component did while
            // it was being enabled.
            var auto = Make<AutoSceneLoadAndActive>(a => a.elementsScene = partial);

            // Already shown, already in Loading, and the component has disabled itself: the load
            // starts during Make.
            Assert.True(_loadingScreen.activeSelf);
            Assert.Equal(GameManagerStateGeneral.Loading, _ship.stateGeneralGame);
            Assert.False(auto.enabled);

            // After 0.2 s Reef is loaded and active, the ship has moved to gameplay Start and
            // general Gameplay, and the screen is hidden again.
            EngineLoop.Run(0.2f);

            Assert.Equal("Reef", SceneManager.GetActiveScene().name);
            Assert.Equal(new[] { "ReefRock" }, Roots("Reef"));
            Assert.Equal(GameManagerStateGameplay.Start, _ship.stateGameplayGame);
            Assert.Equal(GameManagerStateGeneral.Gameplay, _ship.stateGeneralGame);
            Assert.False(_loadingScreen.activeSelf);
        }

        /// <summary>
        /// The lobby path uses these pieces: a wired interface, data flow, a level system, and a
        /// Reef milestone behind a Kingdom that KingdomSelect holds as selected. Each attempt
        /// presses Enter twice. Only one Reef load may happen (a single ReefRock root), and the
        /// saved quantityIntent must equal the attempt number, so the second press neither loads
        /// nor counts again.
        /// </summary>
        [Fact]
        public void EnterPressedTwiceLoadsTheLevelOnceAndEachAttemptIsSaved()
        {
            SceneManager.RegisterSceneBuilder("LobbyScene", () => new GameObject("LobbyIsland"));
            SceneManager.LoadScene("LobbyScene", LoadSceneMode.Additive);
            Make<SceneActionsManager>();
            var ui = Wired<InterfaceManagerBk>();
            Wired<InterfaceGameplayControls>();
            Make<DataFlowInterface>();
            Make<LevelSystemManager>();
            var level = ScriptableObject.CreateInstance<MilestoneStatusSo>();
            level.levelName = "Reef";
            Set(level, "ruleLevel", new RuleLevel());
            var kingdom = new Kingdom { configLevel = level };
            Make<KingdomSelect>(k =>
            {
                k.kingdoms = new Kingdom[0];
                Set(k, "getAchievement", new GameObject[0]);
            }).currenLevelSelected = kingdom;
            BootObjects();
            EngineLoop.Run(1.1f); // the boot second enters the lobby

            for (int attempt = 1; attempt <= 2; attempt++)
            {
                level.CheckStatus(); // the lobby reloads the saved level data
                // A fresh loader each attempt, since the previous Reef was unloaded at the end of
                // the last pass.
                var partial = PartialLoad("flow-reef", "Reef", true);
                // Disabled in setup so it does not load on its own; EnterLevel is what must start
                // it through the kingdom's autoSceneLoad.
                kingdom.autoSceneLoad = Make<AutoSceneLoadAndActive>(a => { a.elementsScene = partial; a.enabled = false; });

                ui.EnterLevel();
                ui.EnterLevel();
                EngineLoop.Run(0.2f);

                Assert.Equal(GameManagerStateGeneral.Gameplay, _ship.stateGeneralGame);
                Assert.False(_loadingScreen.activeSelf);
                Assert.Equal(new[] { "ReefRock" }, Roots("Reef"));
                // Attempt 1 expects 1 and attempt 2 expects 2 under the levelDataReef key, so each
                // entry is saved exactly once.
                Assert.Equal(attempt, Helpers.LoadData<LevelMilestoneInfo>("levelDataReef").quantityIntent);

                ui.RestartGame(false);
                Assert.Equal(GameManagerStateGameplay.Restart, _ship.stateGameplayGame);
                // Restart followed by LobbyGame must unload Reef, so the next attempt starts with
                // no Reef scene.
                _ship.LobbyGame(false);
                EngineLoop.Run(0.1f);
                Assert.False(SceneManager.GetSceneByName("Reef").IsValid());
            }
        }

        /// <summary>
        /// The zone lists only Player, so the Rock body is ignored. A second Player entry while
        /// Cave is loaded must not load it again, so Cave keeps one root. UnloadAndDeactivate
        /// removes Cave and re-arms the load zone (isTakeTrigger false), which lets a third Player
        /// entry load Cave again.
        /// </summary>
        [Fact]
        public void TriggerZonesLoadOnceForThePlayerUnloadAndRearm()
        {
            BootObjects();
            var load = Zone(ActionTriggerScene.Load);
            var unload = Zone(ActionTriggerScene.UnloadAndDeactivate);
            PartialLoad("flow-cave", "Cave", true, load, unload);

            // Wrong tag: no load, as the next assert shows.
            Enter(load, "Rock");
            EngineLoop.Run(0.2f);
            Assert.False(SceneManager.GetSceneByName("Cave").IsValid());

            Enter(load, "Player");
            EngineLoop.Run(0.2f);
            // The zone is already taken, so this entry changes nothing.
            Enter(load, "Player");
            EngineLoop.Run(0.2f);
            Assert.Equal("Cave", SceneManager.GetActiveScene().name);
            Assert.Equal(new[] { "CaveRock" }, Roots("Cave"));

            Enter(unload, "Player");
            EngineLoop.Run(0.2f);
            Assert.False(SceneManager.GetSceneByName("Cave").IsValid());
            // The unload clears the load zone's taken flag.
            Assert.False(load.isTakeTrigger);

            Enter(load, "Player");
            EngineLoop.Run(0.2f);
            Assert.Equal(new[] { "CaveRock" }, Roots("Cave"));
        }

        /// <summary>
        /// With canReloaded false, the unload also destroys the ScenePartialLoad. partial == null
        /// relies on the engine's equality for destroyed objects. The load zone stays taken, so it
        /// cannot fire again.
        /// </summary>
        [Fact]
        public void APartialLoadThatCannotReloadRemovesItselfAfterUnloading()
        {
            BootObjects();
            var load = Zone(ActionTriggerScene.Load);
            var unload = Zone(ActionTriggerScene.UnloadAndDeactivate);
            var partial = PartialLoad("flow-wreck", "Wreck", false, load, unload);

            Enter(load, "Player");
            EngineLoop.Run(0.2f);
            Enter(unload, "Player");
            EngineLoop.Run(0.2f);

            Assert.False(SceneManager.GetSceneByName("Wreck").IsValid());
            Assert.True(partial == null);
            Assert.True(load.isTakeTrigger);
        }

        /// <summary>
        /// The zone is in Enabled mode, so it sends its action while Make enables it, before any
        /// loader exists. Counting Exception logs checks that this raises nothing. The action must
        /// then wait: isTakeTrigger stays false until PartialLoad takes the zone, after which
        /// Grotto loads and the zone is marked taken.
        /// </summary>
        [Fact]
        public void AZoneEnabledBeforeItsLoaderSendsItsActionOnceTheLoaderSubscribed()
        {
            BootObjects();
            var exceptions = 0;
            // Counts only Exception-type messages; the handler is removed right after Make so
            // later logs are not counted.
            Application.LogCallback count = (_, _, type) => exceptions += type == LogType.Exception ? 1 : 0;
            Application.logMessageReceived += count;
            var zone = Make<SceneActions>(z =>
            {
                Set(z, "actionTriggerScene", ActionTriggerScene.Load);
                Set(z, "modeActive", MoveActiveScene.Enabled);
            });
            Application.logMessageReceived -= count;
            Assert.Equal(0, exceptions);

            Assert.False(zone.isTakeTrigger);

            // Passing the already-enabled zone here is what lets its pending action reach the
            // loader.
            PartialLoad("flow-grotto", "Grotto", true, zone);
            EngineLoop.Run(0.2f);
            Assert.Equal(new[] { "GrottoRock" }, Roots("Grotto"));
            Assert.True(zone.isTakeTrigger);
        }

        /// <summary>
        /// The test loads crate-a twice and both keys once, each with an empty handle passed in.
        /// Immediate unloads invalidate one and every handle in list at once. The Progressive
        /// unload leaves later valid until GameConfiguration.TimeToUnloadAssets has passed, which
        /// the run checks by going just past it.
        /// </summary>
        [Fact]
        public void UnloadingLoadedAssetsReleasesTheirLoadHandles()
        {
            var prefab = new GameObject("Crate");
            var keys = new List<AssetReference> { new AssetReference("crate-a"), new AssetReference("crate-b") };
            // Both keys map to the same prefab; only the handles differ.
            keys.ForEach(k => Addressables.RegisterAsset(k, prefab));
            var life = Make<AssetManagerLifeCycle>();
            AsyncOperationHandle<GameObject> Load(AssetReference key) =>
                AssetManagerLifeCycle.LoadAssetOperation(key, new AsyncOperationHandle<GameObject>());
            var immediate = new OptionsAssets { unloadOptionsAssets = UnloadOptionsAssets.Immediate };
            var progressive = new OptionsAssets { unloadOptionsAssets = UnloadOptionsAssets.Progressive };
            var one = Load(keys[0]);
            // A second handle for the same key, unloaded progressively below.
            var later = Load(keys[0]);
            var list = keys.ConvertAll(Load);
            EngineLoop.Step(0.1f);

            // Immediate: the handle is invalid right after the call, before any step.
            life.UnloadAssetOperation(keys[0], one, immediate);
            life.UnloadAssetOperation(keys[0], later, progressive);
            life.UnloadAssetsOperation(keys, list, immediate);
            Assert.False(one.IsValid());
            Assert.All(list, h => Assert.False(h.IsValid()));
            Assert.True(later.IsValid());
            // Runs 0.1 s past the unload delay, so the progressive handle has been released.
            EngineLoop.Run(GameConfiguration.TimeToUnloadAssets + 0.1f);
            Assert.False(later.IsValid());
        }

        /// <summary>
        /// Three worlds, each with an inactive loader. Going by the asserts, J steps back, L steps
        /// forward and K confirms. From 0, J wraps to 2, and K turns on loaders[2] and the focus
        /// camera. Then L wraps 2 back to 0, and K turns off the old loader, turns on loaders[0]
        /// and records 0 as lastWorldSelected.
        /// </summary>
        [Fact]
        public void WorldSelectorWrapsAndConfirmSwapsTheActiveWorldLoader()
        {
            var loaders = new GameObject[3];
            var worlds = new System.Collections.Generic.List<WorldSelectorComponent>();
            // Loader i belongs to world i, so indices in the asserts match list positions.
            for (int i = 0; i < 3; i++)
            {
                var loader = Inactive("World" + i + "Loader");
                loaders[i] = loader;
                worlds.Add(Make<WorldSelectorComponent>(w => w.objectWorldLoader = loader));
            }
            var focus = Inactive("Focus");
            var selector = Make<SceneWorldSelected>(s =>
            {
                s.listWorldComponents = worlds;
                s.focusCamera = focus;
            });
            EngineLoop.Step(0.1f);

            Press(KeyCode.J); // 0 wraps back to the last world
            Press(KeyCode.K);
            Assert.Equal(2, selector.currentWorldSelected);
            Assert.True(loaders[2].activeSelf);
            Assert.True(focus.activeSelf);

            Press(KeyCode.L); // the last world wraps forward to 0
            Press(KeyCode.K);
            Assert.False(loaders[2].activeSelf);
            Assert.True(loaders[0].activeSelf);
            Assert.Equal(0, selector.lastWorldSelected);
        }

        /// <summary>
        /// The key is down for one step and up for the next, giving the selector exactly one press
        /// per call.
        /// </summary>
        private static void Press(KeyCode key)
        {
            Input.SetKey(key, true);
            EngineLoop.Step(0.1f);
            Input.SetKey(key, false);
            EngineLoop.Step(0.1f);
        }
    }
}
