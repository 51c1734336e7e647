/*
 * Tests the progression systems: level unlock rules on MilestoneStatusSo, the level globe built by
 * KingdomSelect, areas paged by MilestoneAreaManager, achievements collected during a level, and
 * unlock codes. Level and Area create the ScriptableObjects with default data. Level can first
 * save a level's data under "levelData" plus its name so the level picks it up. LevelSelect builds
 * a lobby with button templates under an inactive parent and the per-area selector, next, prior
 * and blocked objects. It then runs 0.2 s so the globe fills in. Results are checked both on the
 * live objects and in what Helpers.LoadData reads back by key.
 */
using System.Linq;
using RaldaLor.Scripts.GeneralSystem.AchievementBuild;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.GeneralSystem.MilestoneBuild;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.GeneralSystem.RuleSystemBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild.LoaderSceneBuild;
using RaldaLor.Scripts.GeneralSystem.UnlockSystemBuild.Code;
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>
    /// Progression: achievements, level unlock rules, the level globe, milestone areas and unlock codes.
    /// </summary>
    public class ProgressionTests : GameTest
    {
        /// <summary>The ship manager and what its delayed setup hands its states to, in a tutorial scene.</summary>
        private static GameManagerShip Ship()
        {
            // The scene is a tutorial one, and the interface manager is wired before the ship
            // manager.
            Make<SceneActionsManager>(s => s.useTutorial = true);
            Wired<InterfaceManagerBk>();
            return Wired<GameManagerShip>();
        }

        private static MilestoneStatusSo Level(string name, ModeUnlock mode, LevelMilestoneInfo saved = null)
        {
            var level = ScriptableObject.CreateInstance<MilestoneStatusSo>();
            level.levelName = name;
            // The display name is the upper-cased name, so "l1" shows as "L1" on its button.
            level.displayName = name.ToUpperInvariant();
            level.modeUnlock = mode;
            level.achievementComponentLevel = new AchievementComponentSo[0];
            // The asset's serialized fields hold default instances, as the engine gives them.
            level.levelData = new LevelMilestoneInfo();
            Set(level, "ruleLevel", new RuleLevel { canUseTurbo = true });
            // The save key is "levelData" plus the name, e.g. levelDatal1 for "l1".
            if (saved != null) Helpers.SaveData(saved, "levelData" + name);
            return level;
        }

        private static MilestoneAreaSo Area(string name, MilestoneAreaMode mode, MilestoneAreaSo required,
            params MilestoneStatusSo[] levels)
        {
            var area = ScriptableObject.CreateInstance<MilestoneAreaSo>();
            Set(area, "nameArea", name);
            area.milestoneAreaInfo = new MilestoneAreaInfo();
            Set(area, "modeUnlock", mode);
            Set(area, "areaRequired", required);
            // Each level becomes a Kingdom whose configLevel is that level; required is the area a
            // ByArea area waits for.
            Set(area, "areaMaps", levels.Select(l => new Kingdom { configLevel = l }).ToArray());
            return area;
        }

        /// <summary>
        /// Handles to the lobby globe: one selector object per area, the next and prior buttons,
        /// the blocked indicator and the area-name text.
        /// </summary>
        private sealed class Globe
        {
            public KingdomSelect Select;
            public MilestoneAreaManager Areas;
            public GameObject[] Selectors;
            public GameObject Next, Prior, Blocked;
            public TextMeshProUGUI AreaName;
        }

        /// <summary>The lobby's level globe: interface, profile, event system, KingdomSelect and the area manager.</summary>
        private static Globe LevelSelect(int levelUser, params MilestoneAreaSo[] areas)
        {
            // A profile at the given levelUser, an event system and a main camera come first; the
            // globe's selected button is later read from EventSystem.current.
            Make<SceneActionsManager>();
            Make<ProfileDataManager>().profile.levelUser = levelUser;
            Make<EventSystem>();
            Make<Camera>().tag = "MainCamera";
            Wired<InterfaceManagerBk>();

            var prefabs = Inactive("prefabs");
            var point = NewChild(prefabs, "point");
            NewChild(point, "marker");
            var button = NewChild(prefabs, "levelButton");
            button.AddComponent<Button>();
            var marks = button.AddComponent<KingdomButton>();
            marks.textLevel = button.AddComponent<TextMeshProUGUI>();
            // The four mark objects start inactive, so Marks lists only the ones the globe turned
            // on.
            foreach (var mark in new[] { "isReady", "isNotReady", "isPerfect", "isLock" })
            {
                var go = NewChild(button, mark);
                go.SetActive(false);
                Set(marks, mark, go);
            }
            button.AddComponent<ScenePartialLoad>().sceneActionList = new SceneActions[0];
            var autoLoad = button.AddComponent<AutoSceneLoadAndActive>();
            autoLoad.enabled = false;

            var globe = new Globe();
            globe.Select = Make<KingdomSelect>(k =>
            {
                // kingdoms starts empty; the buttons a test counts come from the areas given to
                // MilestoneAreaManager.
                k.kingdoms = new Kingdom[0];
                Set(k, "getAchievement", new GameObject[0]);
                k.kingdomPointPrefab = point;
                k.kingdomButtonPrefab = button;
                k.modelTransform = new GameObject("globe").transform;
                k.kingdomButtonsContainer = new GameObject("buttons").transform;
                k.followTargetAction = Make<FollowTarget>();
            });

            // One selector object per area, named after it; after paging, only the current area's
            // selector is active.
            globe.Selectors = areas.Select(a => new GameObject("area " + a.NameArea)).ToArray();
            globe.Next = new GameObject("next");
            globe.Prior = new GameObject("prior");
            globe.Blocked = new GameObject("blocked");
            globe.AreaName = Make<TextMeshProUGUI>();
            globe.Areas = Make<MilestoneAreaManager>(m =>
            {
                Set(m, "textMeshNameArea", globe.AreaName);
                m.areaWorldSelector = globe.Selectors;
                m.areaWorldInfo = areas;
                m.nextButton = globe.Next;
                m.priorButton = globe.Prior;
                m.nextBlockIndicatorArea = Feel(globe.Blocked);
            });
            // 0.2 s lets the globe place its buttons and select a level before the test looks.
            EngineLoop.Run(0.2f);
            return globe;
        }

        /// <summary>
        /// Joins the names of the active marks with commas, in the order ready, notReady, perfect,
        /// lock; it is empty when none are on.
        /// </summary>
        private static string Marks(KingdomButton button) => string.Join(",",
            new[] { ("ready", button.isReady), ("notReady", button.isNotReady), ("perfect", button.isPerfect), ("lock", button.isLock) }
                .Where(m => m.Item2.activeSelf).Select(m => m.Item1));

        [Fact]
        public void TheGlobeMarksEachLevelAndSelectsTheFirstOpenOne()
        {
            var open = Level("l3", ModeUnlock.Unlock);
            var levels = new[]
            {
                Level("l1", ModeUnlock.Unlock, new LevelMilestoneInfo { isComplete = true }),
                Level("l2", ModeUnlock.Unlock, new LevelMilestoneInfo { isComplete = true, isPerfectTake = true }),
                open,
                Level("l4", ModeUnlock.ByLevel),
                Level("l5", ModeUnlock.ByMap)
            };
            // l4 needs profile level 5 while the profile is at 2, and l5 needs l3, which is open
            // but not complete, so both show lock.
            levels[3].levelToUnlock = 5;
            levels[4].milestoneStatus = open;

            var globe = LevelSelect(2, Area("Reef", MilestoneAreaMode.Unlock, null, levels));

            var container = globe.Select.kingdomButtonsContainer;
            var buttons = Enumerable.Range(0, 5).Select(i => container.GetChild(i).GetComponent<KingdomButton>()).ToArray();
            Assert.Equal(new[] { "L1", "L2", "L3", "L4", "L5" }, buttons.Select(b => b.textLevel.text));
            // l1, complete, is ready; l2, complete and perfect, shows only perfect; l3, open, is
            // notReady.
            Assert.Equal(new[] { "ready", "perfect", "notReady", "lock", "lock" }, buttons.Select(Marks));

            // The first level that is open and not complete, l3 at index 2, is selected in the
            // globe and the event system, and its index is kept as the area's lastSelected.
            Assert.Same(open, globe.Select.currenLevelSelected.configLevel);
            Assert.Same(container.GetChild(2).gameObject, EventSystem.current.currentSelectedGameObject);
            Assert.Equal(2, globe.Areas.currentSelected.lastSelected);
            // Opening the globe also saves l1's status as Unlock.
            Assert.Equal(StatusLock.Unlock, Helpers.LoadData<LevelMilestoneInfo>("levelDatal1").currentLockStatus);
        }

        /// <summary>
        /// ByLevel at profile 5 with levelToUnlock 5 unlocks a saved Lock. ByMap unlocks when the
        /// required level is complete and locks a saved Unlock when it is not. NotAvailable keeps
        /// the saved Unlock.
        /// </summary>
        [Theory]
        [InlineData(ModeUnlock.ByLevel, 5, false, StatusLock.Lock, StatusLock.Unlock)]
        [InlineData(ModeUnlock.ByMap, 0, true, StatusLock.Lock, StatusLock.Unlock)]
        [InlineData(ModeUnlock.ByMap, 0, false, StatusLock.Unlock, StatusLock.Lock)]
        [InlineData(ModeUnlock.NotAvailable, 0, true, StatusLock.Unlock, StatusLock.Unlock)]
        public void ALevelUnlocksByItsRuleAndTheStatusIsSaved(ModeUnlock mode, int levelUser, bool requiredComplete,
            StatusLock saved, StatusLock expected)
        {
            Make<ProfileDataManager>().profile.levelUser = levelUser;
            var required = Level("required", ModeUnlock.Unlock, new LevelMilestoneInfo { isComplete = requiredComplete });
            // The required level checks first, so the ByMap cases see its saved completion.
            required.CheckStatus();
            var level = Level("level", mode, new LevelMilestoneInfo { currentLockStatus = saved });
            level.levelToUnlock = 5;
            level.milestoneStatus = required;

            level.CheckStatus();

            Assert.Equal(expected, level.levelData.currentLockStatus);
            // The status is checked both in memory and in storage under levelDatalevel.
            Assert.Equal(expected, Helpers.LoadData<LevelMilestoneInfo>("levelDatalevel").currentLockStatus);
        }

        [Fact]
        public void AreasOpenInOrderAndTheButtonsFollowTheNextAreasState()
        {
            // A is unlocked with its one level complete; B needs A; L3 and L4 need profile levels
            // 3 and 4; C is locked and D is unlocked.
            var first = Area("A", MilestoneAreaMode.Unlock, null,
                Level("a1", ModeUnlock.Unlock, new LevelMilestoneInfo { isComplete = true }));
            var areas = new[]
            {
                first,
                Area("B", MilestoneAreaMode.ByArea, first, Level("b1", ModeUnlock.Unlock)),
                Set(Area("L3", MilestoneAreaMode.ByLevel, null), "levelRequired", 3),
                Set(Area("L4", MilestoneAreaMode.ByLevel, null), "levelRequired", 4),
                Area("C", MilestoneAreaMode.Lock, null),
                Area("D", MilestoneAreaMode.Unlock, null)
            };
            var globe = LevelSelect(3, areas);

            // With levelUser 3, A is saved InProgress and complete, and B is InProgress but not
            // complete. L3 is InProgress, while L4 and D stay NoStarted.
            var savedA = Helpers.LoadData<MilestoneAreaInfo>("MilestoneAreaInfoA");
            Assert.Equal((MilestoneAreaState.InProgress, true), (savedA.state, savedA.isComplete));
            Assert.Equal((MilestoneAreaState.InProgress, false), (areas[1].milestoneAreaInfo.state, areas[1].milestoneAreaInfo.isComplete));
            Assert.Equal((MilestoneAreaState.InProgress, MilestoneAreaState.NoStarted, MilestoneAreaState.NoStarted),
                (areas[2].milestoneAreaInfo.state, areas[3].milestoneAreaInfo.state, areas[5].milestoneAreaInfo.state));
            // The first area is shown, with next on and prior hidden.
            Assert.Equal("A", globe.AreaName.text);
            Assert.True(globe.Next.activeSelf);
            Assert.False(globe.Prior.activeSelf);

            // On B both buttons show, since L3 is open. One more step reaches L3, and L4 beyond it
            // is closed, so next hides and the blocked indicator turns on.
            globe.Areas.NextArea();

            Assert.Equal("B", globe.AreaName.text);
            Assert.Equal(new[] { false, true, false, false, false, false }, globe.Selectors.Select(s => s.activeSelf));
            Assert.True(globe.Next.activeSelf);
            Assert.True(globe.Prior.activeSelf);
            globe.Areas.NextArea();
            Assert.False(globe.Next.activeSelf);
            Assert.True(globe.Blocked.activeSelf);
        }

        [Fact]
        public void TheFirstLobbyOpenReadsLevelsByTheirSceneNamesAndFinishingOneMarksItCompleteAndOpensWhatNeedsIt()
        {
            // Reef1's data is saved complete under the name its scene gives it.
            Helpers.SaveData(new LevelMilestoneInfo { isComplete = true }, "levelDataReef1");
            Addressables.RegisterScene("reef-1", "Reef1");
            Addressables.RegisterScene("reef-2", "Reef2");
            // Levels with an empty name take their name from their registered scene, so played
            // becomes Reef2 and l3 needs it.
            var played = Level("", ModeUnlock.Unlock);
            played.assetScene = new AssetReference("reef-2");
            var levels = new[] { Level("", ModeUnlock.Unlock), played, Level("l3", ModeUnlock.ByMap) };
            levels[0].assetScene = new AssetReference("reef-1");
            levels[2].milestoneStatus = played;
            var ship = Wired<GameManagerShip>();
            Make<DataFlowInterface>();
            Make<LevelSystemManager>();
            var globe = LevelSelect(0, Area("Reef", MilestoneAreaMode.Unlock, null, levels));
            var buttons = globe.Select.kingdomButtonsContainer;
            string AllMarks() => string.Join(" ", Enumerable.Range(0, 3).Select(i => Marks(buttons.GetChild(i).GetComponent<KingdomButton>())));

            // Before playing, Reef1 is ready, Reef2 is open and selected, and l3 is locked.
            Assert.Equal("ready notReady lock", AllMarks());
            Assert.Same(played, globe.Select.currenLevelSelected.configLevel);

            EngineLoop.Run(1f);
            // A second later the game starts, and a ship tagged Player enters the finish trigger;
            // 4.1 s later the result has been saved.
            ship.StartGame();
            var finish = Make<MilestoneStatus>(m =>
            {
                Set(m, "tagPlayer", new[] { "Player" });
                Set(m, "toPosition", new GameObject("dock").transform);
            });
            var player = new GameObject("ship") { tag = "Player" };
            finish.gameObject.SendMessage("OnTriggerEnter", player.AddComponent<BoxCollider>());
            EngineLoop.Run(4.1f);

            var saved = Helpers.LoadData<LevelMilestoneInfo>("levelDataReef2");
            // Reef2 is saved complete with quantityComplete 1.
            Assert.Equal((true, 1), (saved.isComplete, saved.quantityComplete));
            // Turning the area manager off and on rebuilds the globe: Reef2 is now ready, and l3,
            // whose requirement is met, is open.
            globe.Areas.gameObject.SetActive(false);
            globe.Areas.gameObject.SetActive(true);
            EngineLoop.Run(0.2f);
            Assert.Equal("ready ready notReady", AllMarks());
            // Nothing is ever saved under the bare levelData key of an empty name.
            Assert.Null(Helpers.LoadData<LevelMilestoneInfo>("levelData"));
        }

        [Fact]
        public void AreasWrapBothWaysAndTheLastViewedAreaIsKeptForNextTime()
        {
            // A local function, so the same three areas can be built again after the reset.
            MilestoneAreaSo[] Areas() => new[]
            {
                Area("A", MilestoneAreaMode.Unlock, null), Area("B", MilestoneAreaMode.Unlock, null),
                Area("C", MilestoneAreaMode.Unlock, null)
            };
            var globe = LevelSelect(0, Areas());

            // Going back from the first area wraps to the last one, C.
            globe.Areas.PriorArea();
            Assert.Equal("C", globe.AreaName.text);
            Assert.Equal(new[] { false, false, true }, globe.Selectors.Select(s => s.activeSelf));
            // Two steps forward from C pass A and land on B.
            globe.Areas.NextArea();
            globe.Areas.NextArea();
            Assert.Equal("B", globe.AreaName.text);
            Assert.Equal(new[] { false, true, false }, globe.Selectors.Select(s => s.activeSelf));

            // After a reset, a fresh globe opens on B, so the last area viewed comes from storage.
            EngineLoop.Reset();
            Assert.Equal("B", LevelSelect(0, Areas()).AreaName.text);
        }

        /// <summary>
        /// Its saved inventory key in these tests is AchievementInventory, then the id, then
        /// AchievementData.
        /// </summary>
        private static AchievementComponentSo Achievement(string id)
        {
            var achievement = ScriptableObject.CreateInstance<AchievementComponentSo>();
            achievement.identifier = id;
            achievement.achievementInventory = new AchievementInventory();
            return achievement;
        }

        /// <summary>An achievement placed in a level: its locator and, as a child, the action that collects it.</summary>
        private static (LocatorObjectInWorld, AchievementComponentAction) Placed(AchievementComponentSo achievement)
        {
            LocatorObjectInWorld locator = null;
            var placed = Make<AchievementComponent>(c =>
            {
                // The locator is captured inside the callback; the action child is fetched
                // including inactive objects because collecting hides it.
                Set(c, "locatorObjectInWorld", locator = c.gameObject.AddComponent<LocatorObjectInWorld>());
                Set(c, "settingsAchievement", achievement);
                new GameObject("action", typeof(AchievementComponentAction)).transform.SetParent(c.transform);
            });
            return (locator, placed.GetComponentInChildren<AchievementComponentAction>(true));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AnAchievementCollectedInALevelIsSavedOnlyWhenTheLevelIsCompleted(bool complete)
        {
            var ship = Ship();
            var manager = Make<AchievementManager>();
            var pearl = Achievement("Pearl");
            ship.StartGame();
            var (locator, action) = Placed(pearl);
            // The pearl is not saved as retrieved before play.
            Assert.False(Helpers.LoadData<AchievementInventory>("AchievementInventoryPearlAchievementData").retrieved);

            // After 2.1 s in 0.1 s steps the locator is on; OnActive hides the action, and
            // activating it again adds the pearl to collectInGame.
            EngineLoop.Run(2.1f, 0.1f);
            Assert.True(locator.enabled);
            locator.OnActive();
            Assert.False(action.gameObject.activeSelf);
            action.gameObject.SetActive(true);
            Assert.Contains(pearl, manager.collectInGame);

            // CompleteLevelGame saves the pearl as retrieved; EndGame leaves it unsaved.
            if (complete) ship.CompleteLevelGame();
            else ship.EndGame();

            Assert.Equal(complete,
                Helpers.LoadData<AchievementInventory>("AchievementInventoryPearlAchievementData").retrieved);
        }

        [Fact]
        public void AnAchievementAlreadyRetrievedKeepsItsLocatorOffAndStaysCollectedWithItsDate()
        {
            Helpers.SaveData(new AchievementInventory { retrieved = true, dateRetrieved = "2020-01-01" },
                "AchievementInventoryShellAchievementData");
            var ship = Ship();
            var manager = Make<AchievementManager>();
            ship.StartGame();
            var shell = Achievement("Shell");
            var (locator, _) = Placed(shell);

            // A shell saved as retrieved keeps its locator disabled and unable to operate, and it
            // is already in collectInGame.
            EngineLoop.Run(2.1f, 0.1f);

            Assert.False(locator.enabled);
            Assert.False(locator.canOperate);
            Assert.Contains(shell, manager.collectInGame);
            // Completing the level leaves the stored dateRetrieved unchanged.
            ship.CompleteLevelGame();
            Assert.Equal("2020-01-01", Helpers.LoadData<AchievementInventory>("AchievementInventoryShellAchievementData").dateRetrieved);
        }

        [Fact]
        public void AnUnlockCodeIsSavedAndReadBackUntilLockedAgain()
        {
            // Each Door() builds a fresh asset over the same data item, so any state a later call
            // sees can only come from storage.
            UnlockComponentSo Door()
            {
                var door = ScriptableObject.CreateInstance<UnlockComponentSo>();
                door.dataUnlockComponent = DataItem("door-7", ContainerTypeData.Container, DataItemType.String, 0);
                return door;
            }

            Assert.False(Door().CheckIsUnLock());
            Door().Unlock();
            Assert.True(Door().CheckIsUnLock());
            Door().Lock();
            Assert.False(Door().CheckIsUnLock());
        }
    }
}
