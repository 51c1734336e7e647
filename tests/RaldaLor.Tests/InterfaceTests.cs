/*
 * Exercises the interface layer on the test engine. It covers panel switching through
 * InterfaceManagerBk, the restart confirmation dialog, the energy bar, and the coin collection
 * animation. It also covers the three feel kinds with their objects, sound and pooled VFX, plus
 * the results panel, profile photo loading and image localization. Ship builds a GameManagerShip
 * whose action feels are all one empty feel. HudScene adds the interface with a feel per panel and
 * runs past the ship's 1 s delay, so the ship's states reach the interface. Tests then call a
 * public method, advance the engine loop and check object activity, texts or saved data.
 */
using System.Collections.Generic;
using FMOD.Studio;
using RaldaLor.Scripts.GeneralSystem.AchievementBuild;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild.CollectingAnimation;
using RaldaLor.Scripts.GeneralSystem.LocalizationBuild;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild;
using RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemAudioBuild;
using RaldaLor.Scripts.GeneralSystem.VFXBuild;
using RaldaLor.Scripts.UtilsBuild;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>Interface panels, energy bar, coin animation, feel components and VFX.</summary>
    public class InterfaceTests : GameTest
    {
        /// <summary>
        /// Every action feel field shares one feel with no targets, so ship actions change state
        /// without switching any object.
        /// </summary>
        private static GameManagerShip Ship()
        {
            var none = Make<InteractionFeelComponent>();
            return Make<GameManagerShip>(s =>
            {
                s.startGameComponents = s.restartGameComponents = s.pauseGameComponents = none;
                s.resumeGameComponents = s.endGameComponents = s.completeLevelGameComponents = none;
                s.settingsGameComponents = s.lobbyWorldGameComponents = s.lobbyGameComponents = none;
                s.closeGameComponents = s.loadingComponents = none;
            });
        }

        /// <summary>
        /// Holds the interface and its panel objects, which are created active and then switched by
        /// the feels HudScene wires.
        /// </summary>
        private sealed class Hud
        {
            public InterfaceManagerBk Bk;
            public GameObject Start = new GameObject("start"), Pause = new GameObject("pause"),
                Resume = new GameObject("resume"), Restart = new GameObject("restart"),
                Gameplay = new GameObject("gameplay"), ReturnZone = new GameObject("returnZone");
        }

        /// <summary>The boot objects: the ship manager hands its state changes to the interface after its 1 s delay.</summary>
        private static Hud HudScene()
        {
            var hud = new Hud();
            // With the tutorial on, the ship stays out of the lobby after the boot second, as
            // FlowShipTests shows.
            Make<SceneActionsManager>(s => s.useTutorial = true);
            hud.Bk = Make<InterfaceManagerBk>(b =>
            {
                // Each panel gets a feel whose Enable/DisableAction switch that one object.
                Set(b, "startGameComponents", Feel(hud.Start));
                Set(b, "pauseGameComponents", Feel(hud.Pause));
                Set(b, "resumeGameComponents", Feel(hud.Resume));
                Set(b, "restartGameComponents", Feel(hud.Restart));
                Set(b, "gameplayGameComponents", Feel(hud.Gameplay));
                // The return-zone object is expected to be hidden once gameplay starts.
                Set(b, "returnToSecureZone", new[] { hud.ReturnZone });
            });
            Ship();
            EngineLoop.Run(1.1f);
            return hud;
        }

        /// <summary>
        /// StartGame shows the start and gameplay panels and hides the return zone. PauseGame swaps
        /// start for pause. ResumeGame swaps pause for resume with gameplay still shown, and the
        /// interface's own state pair reads Resume/Gameplay.
        /// </summary>
        [Fact]
        public void GameplayStatesSwitchTheInterfacePanels()
        {
            var hud = HudScene();
            Assert.False(hud.Start.activeSelf);

            hud.Bk.StartGame();
            Assert.True(hud.Start.activeSelf);
            Assert.True(hud.Gameplay.activeSelf);
            Assert.False(hud.ReturnZone.activeSelf);

            hud.Bk.PauseGame();
            Assert.False(hud.Start.activeSelf);
            Assert.True(hud.Pause.activeSelf);

            hud.Bk.ResumeGame();
            Assert.False(hud.Pause.activeSelf);
            Assert.True(hud.Resume.activeSelf);
            Assert.True(hud.Gameplay.activeSelf);
            Assert.Equal(GameManagerStateGameplay.Resume, hud.Bk.currentStateGameplay);
            Assert.Equal(GameManagerStateGeneral.Gameplay, hud.Bk.currentStateGeneral);
        }

        /// <summary>
        /// RestartGame(true) opens the dialog with the restart question. No closes it and leaves
        /// gameplay at Start. Yes sets Restart, shows the restart panel and hides start.
        /// </summary>
        [Fact]
        public void RestartAsksForConfirmationAndOnlyYesRestarts()
        {
            var hud = HudScene();
            var dialogPanel = new GameObject("dialog");
            var dialog = Make<ConfirmationDialog>(d =>
            {
                d.dialogPanel = dialogPanel;
                d.headerText = Make<TextMeshProUGUI>();
                d.questionInfoText = Make<TextMeshProUGUI>();
                d.yesButton = Make<Button>();
                d.noButton = Make<Button>();
            });
            // One short step so the dialog has started before the first RestartGame.
            EngineLoop.Step(0.02f);
            hud.Bk.StartGame();

            hud.Bk.RestartGame(true);
            Assert.True(dialogPanel.activeSelf);
            Assert.Equal("Do you want to restart?", dialog.questionInfoText.text);
            dialog.noButton.onClick.Invoke();
            Assert.False(dialogPanel.activeSelf);
            Assert.Equal(GameManagerStateGameplay.Start, hud.Bk.currentStateGameplay);

            hud.Bk.RestartGame(true);
            dialog.yesButton.onClick.Invoke();
            Assert.Equal(GameManagerStateGameplay.Restart, hud.Bk.currentStateGameplay);
            Assert.True(hud.Restart.activeSelf);
            Assert.False(hud.Start.activeSelf);
        }

        /// <summary>
        /// Cases: energy 45, soft or not, ends at "45/100" with fill 0.45. Energy 120 is capped to
        /// "100/100" with fill 1 and the max object shown. After 0.2 s both modes must be partway,
        /// between 0.01 and fill - 0.01. By 0.6 s the final text and fill are in.
        /// </summary>
        [Theory]
        [InlineData(45, true, "45/100", 0.45f, false)]
        [InlineData(45, false, "45/100", 0.45f, false)]
        [InlineData(120, true, "100/100", 1f, true)]
        public void EnergyIndicatorCountsToTheProfileEnergyAndFillsTheBar(int energy, bool soft, string text, float fill, bool max)
        {
            var profile = Make<ProfileDataManager>();
            profile.profile.energyPower = energy;
            var label = Make<TextMeshProUGUI>();
            var bar = Make<Image>();
            // Starts empty so the count-up from zero can be seen.
            bar.fillAmount = 0f;
            var maxObject = new GameObject("max");
            var enough = new GameObject("enough");
            var bk = Make<InterfaceManagerBk>(b =>
            {
                Set(b, "indicatorEnergy", new[] { label });
                Set(b, "percentageEnergy", new[] { bar });
                Set(b, "maxEnergy", maxObject);
                Set(b, "enoughEnergy", enough);
            });

            bk.UpdateEnergyIndicator(soft);
            EngineLoop.Run(0.2f);
            // Partway: the bar animates rather than jumping to its value.
            Assert.InRange(bar.fillAmount, 0.01f, fill - 0.01f);

            EngineLoop.Run(0.4f);
            Assert.Equal(text, label.text);
            Assert.Equal(fill, bar.fillAmount, 3);
            Assert.Equal(max, maxObject.activeSelf);
            Assert.Equal(!max, enough.activeSelf);
            // A stored energy above 100 is written back as 100.
            Assert.Equal(max ? 100 : energy, profile.profile.energyPower);
        }

        /// <summary>
        /// GainProToCoins(true) grants 50 coins at once and spawns 10 coin children under the
        /// animation object. At 0.5 s the first coin lies between start (x 0) and wallet (x 10),
        /// and the counter still reads 0. At 1.1 s the count is partway, between 5 and 45. At 2.1 s
        /// it reads 50, every coin is gone and the animation object is hidden.
        /// </summary>
        [Fact]
        public void RewardedAdFliesCoinsToTheWalletCountsTheTextUpAndGrantsThem()
        {
            var profile = Make<ProfileDataManager>();
            var coinsBefore = profile.profile.protoCoins;
            var coinPrefab = NewChild(Inactive("prefabs"), "coin");
            var start = new GameObject("start").transform;
            var end = new GameObject("wallet").transform;
            // Start sits at the origin, so a coin's x gives its progress toward the wallet.
            end.position = new Vector3(10, 0, 0);
            var counter = Make<TextMeshProUGUI>();
            var animation = Inactive("collect");
            var collecting = animation.AddComponent<CollectingEntities>();
            Set(collecting, "coinPrefab", coinPrefab);
            Set(collecting, "startLocation", start);
            var bk = Make<InterfaceManagerBk>(b =>
            {
                Set(b, "componentCollectAnimation", animation);
                Set(b, "locationEnd", end);
                Set(b, "textCollect", counter);
            });

            bk.GainProToCoins(true);
            Assert.True(animation.activeSelf);
            Assert.Equal(10, animation.transform.childCount);
            // The coins are added to the profile before the animation ends.
            Assert.Equal(coinsBefore + 50, profile.profile.protoCoins);

            EngineLoop.Run(0.5f);
            var firstCoin = animation.transform.GetChild(0).position.x;
            Assert.InRange(firstCoin, 1f, 9.9f);
            Assert.Equal("0", counter.text);

            EngineLoop.Run(0.6f);
            Assert.InRange(int.Parse(counter.text), 5, 45);

            EngineLoop.Run(1f);
            Assert.Equal("50", counter.text);
            Assert.Equal(0, animation.transform.childCount);
            Assert.False(animation.activeSelf);
        }

        /// <summary>
        /// Both mode switches the GameObjects and enables or disables the MonoBehaviours together.
        /// The Both helper applies the same fields to each of the three feel kinds. Feel mode on
        /// the minimal feel flips each target instead of setting it, so ExecuteFeeling(true) right
        /// after a generic true turns everything off.
        /// </summary>
        [Fact]
        public void FeelsInBothModeSwitchTheirObjectsAndScripts()
        {
            var objects = new[] { new GameObject("a"), new GameObject("b") };
            var script = Make<HoverManager>();
            // All means every target is on; Any false means every target is off.
            bool All() => objects[0].activeSelf && objects[1].activeSelf && script.enabled;
            bool Any() => objects[0].activeSelf || objects[1].activeSelf || script.enabled;
            void Both(Component f)
            {
                Set(f, "hasInvokeGameObjectGenericInteraction", true);
                Set(f, "typeInteractionGameObjectGeneric", TypeInteractionGameObjectGeneric.Multiple);
                Set(f, "typeGenericActions", TypeGenericActions.Both);
                Set(f, "gameObjectsGeneric", objects);
                Set(f, "monoBehaviours", new MonoBehaviour[] { script });
            }
            var feel = Make<InteractionFeelComponent>(Both);
            Assert.False(Any());
            feel.EnableAction();
            Assert.True(All());
            feel.DisableAction();
            Assert.False(Any());

            var lite = Make<InteractionFeelLite>(f =>
            {
                Set(f, "modeScript", ModeInteractionScript.Generic);
                Both(f);
            });
            lite.ExecuteFeeling(true);
            Assert.True(All());
            lite.ExecuteFeeling(false);
            Assert.False(Any());

            var minimal = Make<InteractionFeelMinimal>(f =>
            {
                Set(f, "typeInteraction", InteractionFeelMinimal.TypeInteraction.Generic);
                Both(f);
            });
            minimal.ExecuteFeeling(true);
            Assert.True(All());
            Set(minimal, "typeInteraction", InteractionFeelMinimal.TypeInteraction.Feel);
            minimal.ExecuteFeeling(true); // Feel mode flips each target
            Assert.False(Any());

            var errors = new List<string>();
            Application.LogCallback log = (m, _, type) => { if (type == LogType.Error) errors.Add(m); };
            Application.logMessageReceived += log;
            Set(minimal, "typeInteraction", InteractionFeelMinimal.TypeInteraction.Generic);
            minimal.gameObjectsGeneric = new[] { null, objects[0], objects[1] }; // unassigned first targets
            minimal.monoBehaviours = new MonoBehaviour[] { null, script };
            minimal.ExecuteFeeling(true);
            Assert.True(All()); // the targets after them still switch
            Set(minimal, "typeInteraction", InteractionFeelMinimal.TypeInteraction.Feel);
            minimal.ExecuteFeeling(true);
            Application.logMessageReceived -= log;
            Assert.False(Any()); // and flip in Feel mode too
            // One null GameObject and one null script per call, over two calls: four errors whose
            // text ends with the class name.
            Assert.Equal(4, errors.FindAll(m => m.EndsWith(nameof(InteractionFeelMinimal))).Count);
        }

        /// <summary>
        /// Reads the feel's private event instance and returns its playback state.
        /// </summary>
        private static PLAYBACK_STATE Playback(object feel)
        {
            var instance = (EventInstance)Get(feel, "_instanceAudio");
            instance.getPlaybackState(out var state);
            return state;
        }

        /// <summary>
        /// FeelEvent starts the continuous sound and flips each feel object: shown goes off and
        /// hidden comes on. NoFeelEvent leaves the instance invalid and flips both back.
        /// </summary>
        [Fact]
        public void FeelEventStartsAContinuousSoundAndTogglesObjectsThatNoFeelEventUndoes()
        {
            Make<AudioSystemManager>();
            var shown = new GameObject("shown");
            var hidden = Inactive("hidden");
            var feel = Make<InteractionFeelComponent>(f =>
            {
                Set(f, "hasSound", true);
                f.typeGenericAudio = TypeGenericAudio.Continue;
                f.audioEffect = new EventReference { Path = "event:/engine" };
                f.useFeelGenericObject = true;
                f.FeelGameObjectGenericType = FeelGameObjectGeneric.Multiple;
                f.feelGenericObjects = new[] { shown, hidden };
            });

            feel.FeelEvent();
            Assert.Equal(PLAYBACK_STATE.PLAYING, Playback(feel));
            Assert.False(shown.activeSelf);
            Assert.True(hidden.activeSelf);

            feel.NoFeelEvent();
            Assert.False(((EventInstance)Get(feel, "_instanceAudio")).isValid());
            Assert.True(shown.activeSelf);
            Assert.False(hidden.activeSelf);
        }

        /// <summary>
        /// With autoEnable, activating the host runs the feel: the generic target and the feel
        /// object come on and the continuous sound plays. Deactivating the host reverses both and
        /// leaves the sound instance invalid.
        /// </summary>
        [Fact]
        public void AutoEnabledLiteFeelFollowsItsObjectsActiveState()
        {
            Make<AudioSystemManager>();
            var generic = Inactive("generic");
            var toggled = Inactive("toggled");
            var host = Inactive("host");
            var lite = host.AddComponent<InteractionFeelLite>();
            Set(lite, "modeScript", ModeInteractionScript.Both);
            Set(lite, "autoEnable", true);
            SwitchOneObject(lite, generic);
            Set(lite, "hasSound", true);
            lite.typeGenericAudio = TypeGenericAudio.Continue;
            lite.useFeelGenericObject = true;
            lite.feelGenericObject = toggled;

            host.SetActive(true);
            Assert.True(generic.activeSelf);
            Assert.True(toggled.activeSelf);
            Assert.Equal(PLAYBACK_STATE.PLAYING, Playback(lite));

            host.SetActive(false);
            Assert.False(generic.activeSelf);
            Assert.False(toggled.activeSelf);
            Assert.False(((EventInstance)Get(lite, "_instanceAudio")).isValid());
        }

        /// <summary>
        /// A pool of one vfx prefab with a RecycleObject and a VfxAction whose particles child is
        /// the effect. Factory and VfxPlayerManager make the pool reachable from feels.
        /// </summary>
        private static ObjectScriptableObject VfxPool()
        {
            var prefab = Inactive("vfx");
            prefab.AddComponent<RecycleObject>();
            var particles = NewChild(prefab, "particles");
            particles.SetActive(false);
            var action = prefab.AddComponent<VfxAction>();
            Set(action, "vfxEffect", particles);
            // A 1 s effect time, hence the 1.1 s run in the test below.
            Set(action, "timeEffect", 1f);

            var pool = PoolOf(prefab, 1);
            var factory = Factory("vfxFactory", pool);
            Make<VfxPlayerManager>(v => v.factoryVfxScriptableObject = factory);
            return pool;
        }

        /// <summary>
        /// The effect appears at the site's position with its particles on. With a pool of one,
        /// objectsAvailable is 0 while it plays. After 1.1 s the effect is inactive and unparented,
        /// and the count is back to 1.
        /// </summary>
        [Theory]
        [InlineData(ModeEffect.InSite)]
        [InlineData(ModeEffect.Follow)]
        public void FeelEventPlacesAPooledEffectThatReturnsToThePoolAfterItsTime(ModeEffect mode)
        {
            var pool = VfxPool();
            var site = new GameObject("site").transform;
            site.position = new Vector3(3, 1, 0);
            var feel = Make<InteractionFeelComponent>(f =>
            {
                Set(f, "hasEffect", true);
                Set(f, "effectPool", pool);
                Set(f, "positionEffect", site);
                Set(f, "modeEffect", mode);
            });

            feel.FeelEvent();
            // The spawned effect is read from the feel's private field.
            var effect = (GameObject)Get(feel, "_objectVfxCreate");
            Assert.True(effect.activeSelf);
            Assert.True(effect.transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(new Vector3(3, 1, 0), effect.transform.position);
            // Follow parents the effect to the site; InSite leaves it at the root.
            Assert.Equal(mode == ModeEffect.Follow ? site : null, effect.transform.parent);
            Assert.Equal(0, pool.objectsAvailable);

            EngineLoop.Run(1.1f);
            Assert.False(effect.activeSelf);
            Assert.Null(effect.transform.parent);
            Assert.Equal(1, pool.objectsAvailable);
        }

        /// <summary>
        /// CallLevelCalculation(0, 7000) climbs the shown level to 7 within 4.2 s and saves
        /// levelUser 7 under the ProfileData key. GainWithAdsProtoCoins(50) turns the multiplier
        /// feel's glow on, and disabling the panel turns it off.
        /// </summary>
        [Fact]
        public void ResultsPanelClimbsToTheLevelReachedSavesItAfterTheClimbAndCleanUpEndsTheGainEffect()
        {
            Ship();
            Make<ProfileDataManager>();
            Make<AchievementManager>(a => a.collectInGame = new List<AchievementComponentSo>());
            var glow = Inactive("glow");
            var panel = Make<InterfaceCompleteLevel>(p =>
            {
                // Every text, feel and list the panel references is filled, so none is left unset.
                foreach (string field in new[] { "expLevelText", "quantityProtoCoinsText", "timeMatchText", "textMultiplierPoints", "textNewLevel", "currentLevel", "nextLevel" })
                    Set(p, field, Make<TextMeshProUGUI>());
                foreach (string field in new[] { "newScoreExperience", "newBestTime", "updateLevel" })
                    Set(p, field, Make<InteractionFeelComponent>());
                foreach (string field in new[] { "checkImage", "noCheckImage", "achievementImage" })
                    Set(p, field, new GameObject[0]);
                Set(p, "imageListToNextLeve", new Image[0]);
                Set(p, "feelMultiplierPoints", Make<InteractionFeelComponent>(f =>
                {
                    f.useFeelGenericObject = true;
                    f.FeelGameObjectGenericType = FeelGameObjectGeneric.Multiple;
                    f.feelGenericObjects = new[] { glow };
                }));
            });

            panel.CallLevelCalculation(0, 7000);
            EngineLoop.Run(4.2f);
            Assert.Equal("7", ((TextMeshProUGUI)Get(panel, "currentLevel")).text);
            Assert.Equal(7, Helpers.LoadData<ProfileData>("ProfileData").levelUser);

            panel.GainWithAdsProtoCoins(50);
            Assert.True(glow.activeSelf);
            // Disabling the panel is the clean-up that must end the gain effect.
            panel.gameObject.SetActive(false);
            Assert.False(glow.activeSelf);
        }

        /// <summary>
        /// The sprite array has three entries, so three slot prefabs are expected under the
        /// container. A fresh GUID key keeps this registration apart from others.
        /// </summary>
        [Fact]
        public void ProfilePhotosFillTheContainerWithOneSlotPerPhoto()
        {
            var reference = new AssetReference("photo-" + System.Guid.NewGuid().ToString("N"));
            Addressables.RegisterAsset(reference, new GameObject("slot", typeof(RectTransform)));
            var container = new GameObject("photos").transform;
            var bk = Make<InterfaceManagerBk>(b =>
            {
                Set(b, "containerPhoto", container);
                // Three null sprites: one slot each.
                Set(b, "profilePhotosPlayer", new Sprite[3]);
                Set(b, "prefabContainerPhoto", reference);
            });

            bk.SendMessage("LoadAllPhoto"); // as a script call: the await comes back on the frame loop
            EngineLoop.Run(0.1f);
            Assert.Equal(3, container.childCount);
        }

        /// <summary>
        /// An entry with no texts and one image must still bind. The first run shows flags[0], from
        /// the English entry, and switching langCurrent to Spanish shows flags[1] after the next
        /// run.
        /// </summary>
        [Fact]
        public void LanguageBankBindsAnEntryWithOnlyImageTargets()
        {
            var flags = new[] { new Sprite(), new Sprite() };
            // An image-only localization entry for lang with its sprite.
            Localization Flag(Language lang, Sprite sprite) =>
                new Localization { languageComponent = lang, typeLocation = TypeLocation.Image, useImage = true, imageTranslate = sprite };
            var images = ScriptableObject.CreateInstance<LocalizationComponent>();
            images.Localizations = new List<Localization> { Flag(Language.English, flags[0]), Flag(Language.Spanish, flags[1]) };
            var group = ScriptableObject.CreateInstance<LocalizationGroup>();
            group.localizationComponents = new[] { images };
            var languages = ScriptableObject.CreateInstance<LocalizationLanguage>();
            languages.localizationGroups = new[] { group };
            var manager = Make<LocalizationManager>(m => m.langComponents = languages);
            var flag = Make<Image>();
            // The bank entry has an empty text list and one image, tied to the images component.
            Make<InterfaceBankComponents>(b => Set(b, "interfaceLangComponents", new[]
            {
                new InterfaceLangComponent { textAffect = new TextMeshProUGUI[0], imageAffect = new[] { flag }, localizationComponent = images }
            }));

            EngineLoop.Run(0.1f);
            Assert.Same(flags[0], flag.sprite);
            // Only langCurrent changes; the next run must pick it up.
            manager.langCurrent = Language.Spanish;
            EngineLoop.Run(0.1f);
            Assert.Same(flags[1], flag.sprite);
        }
    }
}
