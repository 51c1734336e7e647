/*
 * Exercises the game's settings managers through the engine loop: audio bus volume, mute and
 * pause, a graphics tier picked from a measured frame rate, the graphics and draw-distance menus,
 * language switching, subtitle and privacy choices, a timed auto-disable and the developer panel's
 * size fields. Most tests make a choice, call EngineLoop.Reset, then build the managers again, so
 * each proves that the choice is stored and read back on the next run. Each helper fills a
 * manager's serialized fields through Set before the first frame is stepped, because the managers
 * read those fields when they start.
 */
using System.Collections.Generic;
using FMODUnity;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.GeneralSystem.LocalizationBuild;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild.Loading;
using RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild;
using RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemAudioBuild;
using RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemGraphicsBuild;
using RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemLocalizationBuild;
using RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemPrivacyBuild;
using RaldaLor.Scripts.UtilsBuild;
using RaldaLor.Scripts.UtilsBuild.Debugger_Tools;
using TMPro;
using Unity.Cinemachine;
using UnityEngine;
using Xunit;

namespace RaldaLor.Tests
{
    public class SettingsTests : GameTest
    {
        /// <summary>
        /// One step at 60 Hz. It is used to give a freshly made manager a single update before the
        /// test reads its effects.
        /// </summary>
        private const float Frame = 1f / 60f;

        /// <summary>
        /// Reads the bus volume through getVolume's out parameter and ignores the call's result
        /// code.
        /// </summary>
        private static float Volume(string path)
        {
            RuntimeManager.GetBus(path).getVolume(out float volume);
            return volume;
        }

        // The stand-in bus keeps its pause flag, which the game sets but never reads back.
        private static bool Paused(string path) => (bool)Get(Get(RuntimeManager.GetBus(path), "_state"), "Paused");

        /// <summary>
        /// Steps one frame after creating the manager, so its start-up has applied volumes before
        /// the caller reads any bus.
        /// </summary>
        private static AudioSystemManager MakeAudio()
        {
            var audio = Make<AudioSystemManager>();
            EngineLoop.Step(Frame);
            return audio;
        }

        [Fact]
        public void AudioStartsAtFullVolumeAndASavedVolumeIsAppliedOnTheNextRun()
        {
            // Both buses are set to zero first. A later reading of 1 therefore shows that the
            // manager set full volume, not that the bus started there.
            RuntimeManager.GetBus("bus:/Music").setVolume(0f);
            RuntimeManager.GetBus("bus:/SFX").setVolume(0f);
            MakeAudio();
            Assert.Equal(1f, Volume("bus:/Music"));

            // SaveVolume is static, so it stores the value without a manager instance. On the next
            // run only the music bus takes 0.25, and SFX, which was never saved, goes back to 1.
            AudioSystemManager.SaveVolume(AudioOptions.MusicBus, 0.25f);
            // Ends this run; the MakeAudio call that follows must read the saved volume.
            EngineLoop.Reset();
            MakeAudio();

            Assert.Equal(0.25f, Volume("bus:/Music"));
            Assert.Equal(1f, Volume("bus:/SFX"));
        }

        [Fact]
        public void MuteAndPauseToggleTheBusAndAreAppliedOnTheNextRun()
        {
            var bus = RuntimeManager.GetBus("bus:/SFX");
            var voice = RuntimeManager.GetBus("bus:/Voice");
            var audio = MakeAudio();

            // Mute and Pause act on different buses (SFX and Voice), so the two stored states are
            // checked independently.
            audio.Mute(AudioOptions.SfxBus);
            audio.Pause(AudioOptions.Voice);
            bus.getMute(out bool muted);
            Assert.True(muted);
            Assert.True(Paused("bus:/Voice"));
            Assert.True(AudioSystemManager.GetAudioMuteState(AudioOptions.SfxBus));

            EngineLoop.Reset();
            // The flags are cleared by hand before the rebuild, so the true values seen after
            // MakeAudio can only come from the manager reapplying the saved mute and pause.
            bus.setMute(false);
            voice.setPaused(false);
            audio = MakeAudio();
            bus.getMute(out muted);
            Assert.True(muted);
            Assert.True(Paused("bus:/Voice"));

            // A second Mute on the same bus toggles it back off, and the stored mute state follows
            // the bus to false.
            audio.Mute(AudioOptions.SfxBus);
            bus.getMute(out muted);
            Assert.False(muted);
            Assert.False(AudioSystemManager.GetAudioMuteState(AudioOptions.SfxBus));
        }

        /// <summary>
        /// Gives SystemControl an empty frame-rate history and the feel component as its calculate
        /// action, which are the fields its frame-rate measurement reads and triggers.
        /// </summary>
        private static (GraphicsSystemManager, SystemControl) MakeGraphics()
        {
            Make<InitializationGame>();
            var graphics = Make<GraphicsSystemManager>();
            var feel = Make<InteractionFeelMinimal>();
            var control = Make<SystemControl>(c =>
            {
                Set(c, "fpsHistoric", new List<float>());
                Set(c, "calculateFpsAction", feel);
            });
            return (graphics, control);
        }

        [Fact]
        public void FirstRunMeasuresTheFrameRateSavesTheTierAndLaterRunsLoadIt()
        {
            var (graphics, control) = MakeGraphics();
            // Runs 3 s at 50 fps. While the measurement is still running the target frame rate is
            // expected to be 120.
            EngineLoop.Run(3f, 1f / 50f);
            Assert.Equal(120, Application.targetFrameRate);

            // At 7.5 s in total, the average of the 50 fps frames lands between 45 and 55. That
            // picks Medium, quality level 1, draw 750 and a 60 fps target.
            EngineLoop.Run(4.5f, 1f / 50f);
            Assert.InRange(control.averageFps, 45f, 55f);
            Assert.Equal(GraphicsTier.Medium, graphics.currentGraphicsLevel);
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Assert.Equal(750, graphics.GetLevelDraw());
            Assert.Equal(60, Application.targetFrameRate);

            // Turns on the fps limit before the reset, and the next run is expected to load a 120
            // target.
            graphics.SetFpsLimits(true);
            EngineLoop.Reset();
            // Quality 2 and an unlimited target are set first, so reading 1 and 120 afterwards
            // shows that both values were loaded. An average of 0 after 7.5 s shows that no new
            // measurement ran once a tier had been saved.
            QualitySettings.SetQualityLevel(2);
            Application.targetFrameRate = -1;
            (graphics, control) = MakeGraphics();
            EngineLoop.Run(7.5f, 1f / 50f);

            Assert.Equal(0f, control.averageFps);
            Assert.Equal(GraphicsTier.Medium, graphics.currentGraphicsLevel);
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Assert.Equal(750, graphics.GetLevelDraw());
            Assert.Equal(120, Application.targetFrameRate);
        }

        /// <summary>
        /// Maps a measured fps to a tier: 30 gives Low, quality 2, draw 350; 72 gives High, quality
        /// 0, draw 750; 100 gives Ultra, quality 0, draw 1000. LoadQualityGraphics returns the
        /// saved tier as the enum's int value.
        /// </summary>
        [Theory]
        [InlineData(30f, GraphicsTier.Low, 2, 350)]
        [InlineData(72f, GraphicsTier.High, 0, 750)]
        [InlineData(100f, GraphicsTier.Ultra, 0, 1000)]
        public void MeasuredFrameRatePicksTierTexturesAndDrawDistance(float fps, GraphicsTier tier, int quality, int draw)
        {
            var graphics = Make<GraphicsSystemManager>();

            graphics.FinishCalculateFrameRate(fps);

            Assert.Equal(tier, graphics.currentGraphicsLevel);
            Assert.Equal(quality, QualitySettings.GetQualityLevel());
            Assert.Equal(draw, graphics.GetLevelDraw());
            Assert.Equal((int)tier, graphics.LoadQualityGraphics());
        }

        /// <summary>
        /// Builds count named GameObjects to act as a menu's option indicators. Each one starts
        /// active.
        /// </summary>
        private static GameObject[] Options(int count)
        {
            var options = new GameObject[count];
            for (int i = 0; i < count; i++) options[i] = new GameObject("option" + i);
            return options;
        }

        [Fact]
        public void GraphicsMenuSavesTheChosenTierAndFpsCapAndShowsThem()
        {
            var graphics = Make<GraphicsSystemManager>();
            var feel = Make<InteractionFeelMinimal>();
            Make<LoadingManagerInterface>(l => Set(l, "loadingAction", feel));
            var tiers = Options(4);
            var dropdown = Make<TMP_Dropdown>();
            // The dropdown holds "60" and "120". Setting value 1 below selects "120", which Save
            // applies as a 120 fps target.
            dropdown.options.Add(new TMP_Dropdown.OptionData("60"));
            dropdown.options.Add(new TMP_Dropdown.OptionData("120"));
            var menu = Make<GraphicsInterfaceManager>(m =>
            {
                Set(m, "tierGraphics", tiers);
                Set(m, "dropdownFps", dropdown);
                Set(m, "tierTexture", Options(3));
                Set(m, "tierDrawDistance", Options(3));
            });
            var applied = Options(4);
            var notApplied = Options(4);
            Make<GraphicsComponent>(g =>
            {
                Set(g, "feelComponentGraphicsApplied", System.Array.ConvertAll(applied, Feel));
                Set(g, "feelComponentGraphicsNoApplied", System.Array.ConvertAll(notApplied, Feel));
            });
            EngineLoop.Step(Frame);
            Assert.True(tiers[0].activeSelf);
            Assert.True(applied[0].activeSelf);

            // SetTierQualityGraphics only selects tier 3. Save then commits it as Ultra together
            // with the dropdown's cap, and leaves only index 3 active in both the tier and applied
            // indicator arrays, while notApplied[0] stays active.
            menu.SetTierQualityGraphics(3);
            dropdown.value = 1;
            menu.Save();

            Assert.Equal(GraphicsTier.Ultra, graphics.currentGraphicsLevel);
            Assert.Equal(new[] { false, false, false, true }, System.Array.ConvertAll(tiers, t => t.activeSelf));
            Assert.Equal(new[] { false, false, false, true }, System.Array.ConvertAll(applied, t => t.activeSelf));
            Assert.True(notApplied[0].activeSelf);
            Assert.Equal(120, Application.targetFrameRate);
            Assert.Equal(3, graphics.LoadQualityGraphics());
        }

        [Fact]
        public void DrawDistanceChoiceSetsTheCameraFarClip()
        {
            var graphics = Make<GraphicsSystemManager>();
            var camera = Make<CinemachineCamera>();
            Make<DrawDistanceGraphics>(d => d.virtualCamera = camera);
            // Before any choice the camera's far clip is 350. Choosing index 2 sets it to 1000,
            // the same values the tier test expects for Low and Ultra draw distance.
            Assert.Equal(350f, camera.Lens.FarClipPlane);

            graphics.SetDrawDistance(2);

            Assert.Equal(1000f, camera.Lens.FarClipPlane);
        }

        [Fact]
        public void LanguageSwitchChangesTextsAndMissingTranslationsFallBackToTheFirst()
        {
            // Three labels are given; the French entry's label counts as a missing translation.
            // When French is selected the label falls back to the first entry's text, "Play".
            var texts = ScriptableObject.CreateInstance<LocalizationComponent>();
            texts.Localizations = new List<Localization>
            {
                new Localization { languageComponent = Language.English, useLabel = true, labelTranslate = "Play" },
                new Localization { languageComponent = Language.Spanish, useLabel = true, labelTranslate = "Jugar" },
                new Localization { languageComponent = Language.French, useLabel = true, labelTranslate = "N/D" },
            };
            var group = ScriptableObject.CreateInstance<LocalizationGroup>();
            group.localizationComponents = new[] { texts };
            var languages = ScriptableObject.CreateInstance<LocalizationLanguage>();
            languages.localizationGroups = new[] { group };
            var manager = Make<LocalizationManager>(m => m.langComponents = languages);
            var label = Make<TextMeshProUGUI>();
            Make<InterfaceLang>(l => { l.localizationComponent = texts; l.textLabel = label; });
            // A short run follows each language change, because the label is only expected to show
            // the new text after frames have passed.
            EngineLoop.Run(0.1f);
            Assert.Equal("Play", label.text);

            manager.langCurrent = Language.Spanish;
            EngineLoop.Run(0.1f);
            Assert.Equal("Jugar", label.text);

            manager.langCurrent = Language.French;
            EngineLoop.Run(0.1f);
            Assert.Equal("Play", label.text);
        }

        /// <summary>
        /// Index 0 of each array is the "off" indicator and index 1 the "on" indicator; the menu
        /// shows a state by activating one of them.
        /// </summary>
        private static LocalizationInterfaceManager MakeSubtitleMenu(GameObject[] subtitle, GameObject[] speech)
        {
            return Make<LocalizationInterfaceManager>(m =>
            {
                Set(m, "optionSubtitle", subtitle);
                Set(m, "optionSpeech", speech);
            });
        }

        [Fact]
        public void SubtitlesAndSpeechStartOnAndAChoiceIsShownAndKeptForTheNextRun()
        {
            Make<InitializationGame>();
            var system = Make<LocalizationSystemManager>();
            // Subtitles and speech both start on. After the reset only the subtitle choice changes
            // to false, while speech stays true.
            Assert.True(system.GetStateSubTitle());
            Assert.True(system.GetStateSpeech());
            var subtitle = new[] { new GameObject("off"), new GameObject("on") };
            var speech = new[] { new GameObject("off"), new GameObject("on") };
            var menu = MakeSubtitleMenu(subtitle, speech);
            Assert.True(subtitle[1].activeSelf);

            menu.SetSubtitleState(false);

            Assert.True(subtitle[0].activeSelf);
            Assert.False(subtitle[1].activeSelf);
            EngineLoop.Reset();
            Make<InitializationGame>();
            system = Make<LocalizationSystemManager>();
            Assert.False(system.GetStateSubTitle());
            Assert.True(system.GetStateSpeech());
        }

        private static PrivacyInterfaceManager MakePrivacyMenu(GameObject[] notifications, GameObject[] ads)
        {
            // The privacy system manager is made before its menu, so the menu has stored choices
            // to show when it starts.
            Make<PrivacySystemManger>();
            return Make<PrivacyInterfaceManager>(m =>
            {
                Set(m, "optionNotifications", notifications);
                Set(m, "optionCustomAds", ads);
            });
        }

        [Fact]
        public void PrivacyChoicesAreStoredShownAndKeptForTheNextRun()
        {
            var notifications = new[] { new GameObject("off"), new GameObject("on") };
            var ads = new[] { new GameObject("off"), new GameObject("on") };
            var menu = MakePrivacyMenu(notifications, ads);
            Assert.True(ads[0].activeSelf);

            menu.SetCustomAdsState(true);
            menu.SetNotificationState(true);

            Assert.True(ads[1].activeSelf);
            Assert.False(ads[0].activeSelf);
            Assert.True(notifications[1].activeSelf);
            EngineLoop.Reset();
            // New indicator objects are made for the second menu, because the earlier ones belong
            // to the run that was reset. Both stored choices must show as "on" again.
            notifications = new[] { new GameObject("off"), new GameObject("on") };
            ads = new[] { new GameObject("off"), new GameObject("on") };
            MakePrivacyMenu(notifications, ads);
            Assert.True(notifications[1].activeSelf);
            Assert.True(ads[1].activeSelf);
        }

        [Fact]
        public void AutoDisableTurnsItsObjectsOffAfterTheDelay()
        {
            var targets = new[] { new GameObject("a"), new GameObject("b") };
            // Mode 1 with a 1 s timer. At 0.5 s the targets are still active, and at 1.1 s both
            // are off.
            Make<AutoDisable>(d =>
            {
                Set(d, "mode", 1);
                Set(d, "elements", targets);
                Set(d, "useTimeToDisable", true);
                Set(d, "timeToDisable", 1f);
            });

            EngineLoop.Run(0.5f);
            Assert.True(targets[0].activeSelf);

            EngineLoop.Run(0.6f);
            Assert.False(targets[0].activeSelf);
            Assert.False(targets[1].activeSelf);
        }

        /// <summary>
        /// A dropdown with a single option, so its selected value 0 names that option, such as
        /// "Top" or "Left".
        /// </summary>
        private static TMP_Dropdown Dropdown(string option)
        {
            var dropdown = Make<TMP_Dropdown>();
            dropdown.options.Add(new TMP_Dropdown.OptionData(option));
            return dropdown;
        }

        [Fact]
        public void DeveloperPanelApplySavesItsSizeAndAnEmptySizeFieldKeepsTheSavedOne()
        {
            var tools = Wired<ToolsUiSystemInformation>(t =>
            {
                foreach (var field in new[] { "canvasCpuInformation", "canvasRenderingInformation", "canvasMemoryInformation", "consoleRectTransform" })
                    Set(t, field, new GameObject(field, typeof(RectTransform)).GetComponent<RectTransform>());
                t.cpuToggle = Make<UnityEngine.UI.Toggle>();
                t.renderToggle = Make<UnityEngine.UI.Toggle>();
                t.memoryToggle = Make<UnityEngine.UI.Toggle>();
                t.consoleToggle = Make<UnityEngine.UI.Toggle>();
                t.cpuDeveloperDropdownVertical = Dropdown("Top");
                t.cpuDeveloperDropdownHorizontal = Dropdown("Left");
                t.sizeXInput = Make<TMP_InputField>();
                t.sizeYInput = Make<TMP_InputField>();
            });
            // The CPU panel, read back through Get, is the panel that SetAnchorButtonApply(0)
            // resizes.
            var cpu = (RectTransform)Get(tools, "canvasCpuInformation");

            tools.sizeXInput.text = "200";
            tools.sizeYInput.text = "90";
            // The panel size comes from the two input fields: "200" and "90" give a sizeDelta of
            // 200 by 90.
            tools.SetAnchorButtonApply(0);
            Assert.Equal(new Vector2(200f, 90f), cpu.sizeDelta);

            // With an empty X field the saved 200 by 90 is kept. Turning the CPU toggle off hides
            // the panel on the same apply.
            tools.sizeXInput.text = "";
            tools.cpuToggle.isOn = false;
            tools.SetAnchorButtonApply(0);
            Assert.Equal(new Vector2(200f, 90f), cpu.sizeDelta);
            Assert.False(cpu.gameObject.activeSelf);
        }
    }
}
