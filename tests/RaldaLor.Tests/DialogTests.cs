/*
 * Exercises the dialog, tutorial, subtitle, popup and pooled-message systems by building their
 * components in code with the GameTest helpers. Private fields are wired through Set, and
 * simulated time is driven with EngineLoop.Run or Step. Each test checks only what a player would
 * see: text contents, which GameObjects are active, Time.timeScale, scroll positions and child
 * counts. Time is the shared state that matters: several tests change Time.timeScale, and the
 * tutorial tests expect the component under test to put it back to 1. The small builders next to
 * each group return exactly the objects the asserts read.
 */
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild.PopupMessage;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild.UpgradesShip;
using RaldaLor.Scripts.GeneralSystem.MessagesBuild;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild;
using RaldaLor.Scripts.GeneralSystem.SuggestBuild.DialogBuild;
using RaldaLor.Scripts.GeneralSystem.SuggestBuild.SubtitleBuild;
using RaldaLor.Scripts.GeneralSystem.SuggestBuild.Tutorial;
using RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemLocalizationBuild;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>Dialog, tutorial, subtitles and on-screen messages (SuggestBuild, MessagesBuild, popups).</summary>
    public class DialogTests : GameTest
    {
        /// <summary>
        /// A bare label the dialog writes into; the tests only read its text back.
        /// </summary>
        private static TextMeshProUGUI Text() => Make<TextMeshProUGUI>();

        /// <summary>
        /// Every line types at 0.1 s per character with a total time of 0.4 s, and the timings in
        /// the tests follow from these numbers. A two-letter ByChar line shows its first letter at
        /// once and is complete after about 0.1 s.
        /// </summary>
        private static DialogStruct Line(string actor, string message, TypeMode mode, bool autoSkip = false) =>
            new DialogStruct { actor = actor, message = message, modeType = mode, typingSpeed = 0.1f, totalTime = 0.4f, autoSkip = autoSkip };

        /// <summary>
        /// The DialogComponent is created last because its setup points at the finished sequence
        /// and the filled data asset. The asserts show the dialog already on its first line as soon
        /// as this returns. The finish action may be null, as one test passes.
        /// </summary>
        private static (DialogSequence seq, TextMeshProUGUI actor, TextMeshProUGUI text) Dialog(
            InteractionFeelLite finish, params DialogStruct[] lines)
        {
            var actor = Text();
            var text = Text();
            var seq = Make<DialogSequence>(s =>
            {
                s.actorText = actor;
                s.dialogueText = text;
                Set(s, "actionFinishDialog", finish);
            });
            // A ScriptableObject is made with CreateInstance rather than new, and its private line
            // list is filled by reflection.
            var data = ScriptableObject.CreateInstance<DialogDataSo>();
            Set(data, "listMessage", lines);
            Make<DialogComponent>(c =>
            {
                c.dialog = seq;
                c.dataDialog = data;
            });
            return (seq, actor, text);
        }

        /// <summary>
        /// Timeline: "H" shows at once and "Hi" by 0.15 s. NextDialog moves to Bob, whose "Go" is
        /// typed by 0.15 s. The finish panel then comes on within the next 0.1 s without another
        /// press, and it clears both fields.
        /// </summary>
        [Fact]
        public void DialogTypesEachLineByCharAndRunsTheFinishActionAfterTheLast()
        {
            var finishPanel = Inactive("finish");
            var (seq, actor, text) = Dialog(FeelLite(finishPanel),
                Line("Ann", "Hi", TypeMode.ByChar), Line("Bob", "Go", TypeMode.ByChar));

            Assert.Equal("Ann", actor.text);
            Assert.Equal("H", text.text);
            EngineLoop.Run(0.15f);
            Assert.Equal("Hi", text.text);

            // A skip after the line is typed must not cut the next line short.
            seq.SkipTyping();
            seq.NextDialog();
            Assert.Equal("Bob", actor.text);
            EngineLoop.Run(0.15f);
            Assert.Equal("Go", text.text);
            Assert.False(finishPanel.activeSelf);

            // The end of the last line is enough to run the finish; no further NextDialog is
            // needed.
            EngineLoop.Run(0.1f);
            Assert.True(finishPanel.activeSelf);
            Assert.Equal("", actor.text);
            Assert.Equal("", text.text);

            // A press after the finish must not bring a line back, so the text stays empty.
            seq.NextDialog();
            Assert.Equal("", text.text);
        }

        /// <summary>
        /// While the game is paused, a ByTime line still types and auto-skips within 1 s of real
        /// time. The following ByChar line stops after its first letter until timeScale returns to
        /// 1.
        /// </summary>
        [Fact]
        public void ByTimeLineTypesOnRealTimeWhilePausedAndAutoSkipsToAByCharLineThatWaitsForGameTime()
        {
            var finishPanel = Inactive("finish");
            var (_, actor, text) = Dialog(FeelLite(finishPanel),
                Line("Ann", "abcd", TypeMode.ByTime, autoSkip: true), Line("Bob", "xy", TypeMode.ByChar));

            // Pausing separates the two clocks: during the following Run, only work on unscaled
            // time can move.
            Time.timeScale = 0f;
            EngineLoop.Run(1f);
            Assert.Equal("Bob", actor.text);
            Assert.Equal("x", text.text);
            Assert.False(finishPanel.activeSelf);

            // With time restored, Bob's second letter arrives 0.1 s later.
            Time.timeScale = 1f;
            EngineLoop.Run(0.15f);
            Assert.Equal("xy", text.text);
        }

        /// <summary>
        /// SkipTyping fills the whole line at once. The auto-skip and the finish are still expected
        /// to follow within 0.15 s, just as they would after normal typing.
        /// </summary>
        [Fact]
        public void SkippedLinesAutoSkipAndFinishAsTypedOnes()
        {
            var finishPanel = Inactive("finish");
            var (seq, actor, text) = Dialog(FeelLite(finishPanel),
                Line("Ann", "Hello", TypeMode.ByChar, autoSkip: true), Line("Bob", "Bye", TypeMode.ByChar));

            seq.SkipTyping();
            Assert.Equal("Hello", text.text);
            EngineLoop.Run(0.15f);
            Assert.Equal("Bob", actor.text);
            Assert.Equal("B", text.text);

            seq.SkipTyping();
            Assert.Equal("Bye", text.text);
            EngineLoop.Run(0.15f);
            Assert.True(finishPanel.activeSelf);
        }

        /// <summary>
        /// The first line would auto-skip 1 s after it is typed. Pressing Next at 0.4 s moves to
        /// Bob; if the old wait survived, it would fire at 1.2 s and push on to Cy within Run(1f).
        /// Bob's own line has no auto-skip, so Bob still showing means the press cancelled the
        /// pending wait.
        /// </summary>
        [Fact]
        public void PressingNextCancelsThePreviousLinesPendingAutoSkip()
        {
            var first = Line("Ann", "Hi", TypeMode.ByChar, autoSkip: true);
            first.useDelayAutoSkip = true;
            first.timeToAutoSkip = 1f;
            var (seq, actor, _) = Dialog(null, first, Line("Bob", "Go", TypeMode.ByChar), Line("Cy", "Yo", TypeMode.ByChar));

            EngineLoop.Run(0.4f); // typed at 0.2 s, the skip is due at 1.2 s
            seq.NextDialog();
            EngineLoop.Run(1f);
            Assert.Equal("Bob", actor.text);
        }

        /// <summary>
        /// Switches the DialogComponent off during three waits in turn: mid-typing, during the 0.5
        /// s auto-skip delay, and during the 1 s finish delay. Each pending step is expected to
        /// stop: the line never advances while off, the finish never runs, and no exception reaches
        /// the log.
        /// </summary>
        [Fact]
        public void DisablingTheDialogComponentStopsTypingTheAutoSkipAndTheFinish()
        {
            var finishPanel = Inactive("finish");
            var first = Line("Ann", "Hi", TypeMode.ByChar, autoSkip: true);
            first.useDelayAutoSkip = true;
            first.timeToAutoSkip = 0.5f;
            var (seq, actor, text) = Dialog(FeelLite(finishPanel), first, Line("Bob", "Go", TypeMode.ByChar));
            // These private fields put a 1 s wait before the finish action, so the third
            // switch-off lands inside it.
            Set(seq, "useDelayActionFinishDialog", true);
            Set(seq, "delayTimeFinishAction", 1f);
            // The sequence keeps the component it is running in a private field. Switching that
            // component's GameObject is what this test exercises.
            var component = ((DialogComponent)Get(seq, "_currentDialog")).gameObject;
            var exceptions = 0;
            // Counts only LogType.Exception messages, so ordinary logs do not fail the test. The
            // handler is removed before the asserts.
            Application.LogCallback count = (_, _, type) => exceptions += type == LogType.Exception ? 1 : 0;
            Application.logMessageReceived += count;

            component.SetActive(false); // while "Hi" types
            EngineLoop.Run(0.3f);
            component.SetActive(true);
            EngineLoop.Run(0.25f);
            component.SetActive(false); // while the auto skip waits
            EngineLoop.Run(0.5f);
            // The 0.5 s spent off covers the whole auto-skip delay, so Ann still showing means the
            // wait did not survive the switch-off.
            Assert.Equal("Ann", actor.text);
            component.SetActive(true);
            // Within a second of being switched on again, the dialog is expected to reach Bob and
            // type his whole line.
            EngineLoop.Run(1f);
            Assert.Equal("Go", text.text);
            component.SetActive(false); // while the finish waits
            // 1.5 s outlasts the 1 s finish delay, so a surviving wait would have shown the panel.
            EngineLoop.Run(1.5f);

            Application.logMessageReceived -= count;
            Assert.False(finishPanel.activeSelf);
            Assert.Equal(0, exceptions);
        }

        /// <summary>
        /// Builds two steps that each switch one GameObject through FeelMinimal and wait 2 s before
        /// the next step. Time runs at half speed between steps.
        /// </summary>
        private static TutorialSequence Tutorial(GameObject first, GameObject second, float delayAutoStart = 0f) =>
            Make<TutorialSequence>(t =>
            {
                Set(t, "listSteps", new[]
                {
                    new TutorialSequenceComponent { delayNext = 2f, sequenceMinimal = FeelMinimal(first) },
                    new TutorialSequenceComponent { delayNext = 2f, sequenceMinimal = FeelMinimal(second) },
                });
                // The flag follows the value, so the default of 0 means an immediate auto start.
                Set(t, "delayAutoStart", delayAutoStart > 0f);
                Set(t, "timeDelayAutoStart", delayAutoStart);
                Set(t, "autoStart", true);
                Set(t, "useDelay", true);
                Set(t, "useSlowMotionBetween", true);
                Set(t, "levelSlowMotion", 0.5f);
            });

        /// <summary>
        /// With a 1 s delayed start, an early NextStep shows step 0 at once, and the delayed start
        /// arriving later must not move on to step 1. Disabling hides the shown step and sets
        /// timeScale back to 1. After re-enabling, two presses start step 1's 2 s wait; disabling
        /// inside that wait must keep both steps hidden and time normal.
        /// </summary>
        [Fact]
        public void TutorialFirstPressShowsTheFirstStepAndSwitchingOffRestoresTime()
        {
            var first = new GameObject("step0");
            var second = new GameObject("step1");
            var tutorial = Tutorial(first, second, 1f);

            tutorial.NextStep(); // before the delayed start
            Assert.True(first.activeSelf);
            EngineLoop.Run(2.5f);
            // 2.5 s covers the 1 s start delay. Step 1 still hidden means the delayed start did
            // not add a step on top of the press.
            Assert.False(second.activeSelf);

            tutorial.enabled = false;
            Assert.False(first.activeSelf);
            Assert.Equal(1f, Time.timeScale);

            tutorial.enabled = true; // the start waits again
            tutorial.NextStep();
            tutorial.NextStep();
            tutorial.enabled = false; // while step 1 waits for its delay
            EngineLoop.Run(5f);
            Assert.False(first.activeSelf || second.activeSelf);
            Assert.Equal(1f, Time.timeScale);
        }

        /// <summary>
        /// Without a start delay, step 0 is shown as soon as the tutorial exists, and time is
        /// already at 0.5.
        /// </summary>
        [Fact]
        public void TutorialShowsOneStepAtATimeInSlowMotionAndRestoresTimeAtTheEnd()
        {
            var first = new GameObject("step0");
            var second = new GameObject("step1");
            var tutorial = Tutorial(first, second);

            Assert.True(first.activeSelf);
            Assert.False(second.activeSelf);
            Assert.Equal(0.5f, Time.timeScale);

            tutorial.NextStep();
            Assert.False(first.activeSelf);
            // 2 game seconds of delay at half speed take about 4 real seconds.
            EngineLoop.Run(3f);
            Assert.False(second.activeSelf);
            // 3 + 1.2 = 4.2 real seconds, which is past the 4 s that the half-speed delay needs.
            EngineLoop.Run(1.2f);
            Assert.True(second.activeSelf);

            // The last press ends the tutorial: step 1 hides and timeScale goes back to 1.
            tutorial.NextStep();
            Assert.False(second.activeSelf);
            Assert.Equal(1f, Time.timeScale);
        }

        /// <summary>
        /// Handles on the pieces a subtitle test inspects after SubtitleScene builds them.
        /// </summary>
        private sealed class Subtitles
        {
            public SubtitleManager Manager;
            public GameObject Panel;
            public ScrollRect Scroll;
            public LocalizationSystemManager Localization;
        }

        /// <summary>
        /// InitializationGame is made first, ahead of the localization and subtitle managers. The
        /// row prefab hangs under an inactive parent, so its label does not wake and stays a
        /// template. The scroll starts at (1, 1), so a later move to the bottom, (0, 0), can be
        /// seen.
        /// </summary>
        private static Subtitles SubtitleScene()
        {
            Make<InitializationGame>();
            var scene = new Subtitles { Localization = Make<LocalizationSystemManager>(), Panel = Inactive("scroll") };
            var row = NewChild(Inactive("prefabs"), "row");
            row.AddComponent<TextMeshProUGUI>();
            scene.Scroll = Make<ScrollRect>();
            scene.Scroll.normalizedPosition = new Vector2(1, 1);
            scene.Manager = Make<SubtitleManager>(m =>
            {
                m.subtitlePrefab = row;
                m.content = new GameObject("content").transform;
                m.scrollRect = scene.Scroll;
                m.scrollComponent = scene.Panel;
            });
            return scene;
        }

        /// <summary>
        /// Wraps one line in a SubtitleData asset. eventAudio switches the speaker object, which
        /// the tests read to see whether the line's audio event ran.
        /// </summary>
        private static SubtitleInfo Info(string author, string line, GameObject speaker, bool cinematic = false, float at = 0f)
        {
            var data = ScriptableObject.CreateInstance<SubtitleData>();
            data.author = author;
            data.subtitle = line;
            return new SubtitleInfo { isCinematic = cinematic, data = data, eventAudio = FeelLite(speaker), timeExecuteNext = at };
        }

        /// <summary>
        /// Executing shows the panel, runs the speaker event and adds one row with the author in
        /// bold color before the line. One frame later the scroll is at the bottom. After 5 s the
        /// row is gone and the panel is hidden again.
        /// </summary>
        [Fact]
        public void SubtitleRowIsShownScrolledToAndRemovedAfterFiveSeconds()
        {
            var scene = SubtitleScene();
            var speaker = Inactive("speaker");
            var component = Make<SubtitleComponent>(c => Set(c, "subtitleInfos", new[] { Info("Cap", "Dive", speaker) }));

            component.Execute();
            Assert.True(scene.Panel.activeSelf);
            Assert.True(speaker.activeSelf);
            var content = scene.Manager.content;
            Assert.Equal(1, content.childCount);
            Assert.Equal("<b><color=#FFFF00>Cap</color></b>: Dive", content.GetChild(0).GetComponent<TMP_Text>().text);

            EngineLoop.Step(0.1f);
            Assert.Equal(new Vector2(0, 0), scene.Scroll.normalizedPosition);

            EngineLoop.Run(5f);
            Assert.Equal(0, content.childCount);
            Assert.False(scene.Panel.activeSelf);
        }

        /// <summary>
        /// With both settings off, neither line adds a row or opens the panel, yet the cinematic
        /// line's speaker still runs. Only the ordinary line's speaker stays silent.
        /// </summary>
        [Fact]
        public void SubtitlesOffDropTheRowAndSpeechOffSilencesOnlyNonCinematicLines()
        {
            var scene = SubtitleScene();
            scene.Localization.SetSubtitle(false);
            scene.Localization.SetSpeech(false);
            var cinematicSpeaker = Inactive("cinematic");
            var normalSpeaker = Inactive("normal");
            var cinematic = Make<SubtitleComponent>(c => Set(c, "subtitleInfos", new[] { Info("A", "a", cinematicSpeaker, cinematic: true) }));
            var normal = Make<SubtitleComponent>(c => Set(c, "subtitleInfos", new[] { Info("B", "b", normalSpeaker) }));

            cinematic.Execute();
            normal.Execute();

            Assert.Equal(0, scene.Manager.content.childCount);
            Assert.False(scene.Panel.activeSelf);
            Assert.True(cinematicSpeaker.activeSelf);
            Assert.False(normalSpeaker.activeSelf);
        }

        /// <summary>
        /// The lines carry their own times, 1 s and 2 s. 1.1 s after the component is switched back
        /// on, only the first line is shown. The second line joins it as the next child 1 s later.
        /// </summary>
        [Fact]
        public void SelfAdministeredSubtitlesShowEachLineAtItsOwnTime()
        {
            var scene = SubtitleScene();
            var speaker = Inactive("speaker");
            var component = Make<SubtitleComponent>(c =>
            {
                Set(c, "selfAdministered", true);
                Set(c, "subtitleInfos", new[] { Info("A", "one", speaker, at: 1f), Info("B", "two", speaker, at: 2f) });
            });
            EngineLoop.Run(0.5f);
            component.gameObject.SetActive(false); // switched off and on before its first line: the list starts over
            component.gameObject.SetActive(true);

            EngineLoop.Run(1.1f);
            Assert.Equal(1, scene.Manager.content.childCount);
            Assert.EndsWith(": one", scene.Manager.content.GetChild(0).GetComponent<TMP_Text>().text);
            EngineLoop.Run(1f);
            Assert.Equal(2, scene.Manager.content.childCount);
            Assert.EndsWith(": two", scene.Manager.content.GetChild(1).GetComponent<TMP_Text>().text);
        }

        /// <summary>Stands in for the popup panel's own script: counts how often the panel is (re)opened.</summary>
        private sealed class PanelProbe : MonoBehaviour
        {
            /// <summary>
            /// The OnEnable that runs when the probe is added to an already active panel counts as
            /// the first opening.
            /// </summary>
            public int Opened;
            private void OnEnable() => Opened++;
        }

        /// <summary>
        /// Three refused upgrades in a row take the two popup panels in turn: 0, 1, then 0 again.
        /// The backdrop starts as the canvas's third child, so the panel shown last must be moved
        /// after it in sibling order.
        /// </summary>
        [Fact]
        public void RefusedUpgradesShowTheirMessageOnPopupPanelsUsedInTurn()
        {
            var panels = new[] { new GameObject("popup0"), new GameObject("popup1") };
            var canvas = new GameObject("canvas").transform;
            panels[0].transform.SetParent(canvas);
            panels[1].transform.SetParent(canvas);
            NewChild(canvas.gameObject, "backdrop");
            var probes = new[] { panels[0].AddComponent<PanelProbe>(), panels[1].AddComponent<PanelProbe>() };
            var texts = new[] { NewChild(panels[0], "text").AddComponent<TextMeshProUGUI>(),
                NewChild(panels[1], "text").AddComponent<TextMeshProUGUI>() };
            Make<PopupMessageManager>(p => Set(p, "objectsPopup", panels));
            var upgrade = Make<UpgradeComponentInterface>();

            // This first refusal lands on panel 0; the third refusal overwrites its text, so it is
            // not checked.
            upgrade.UpgradePart();
            upgrade.UpgradeWithAds();
            Assert.Equal("Can't upgrade with ads", texts[1].text);
            upgrade.UpgradePart();
            Assert.Equal("Can't upgrade", texts[0].text);

            // 3 is the OnEnable on add plus the first and third refusals; 2 is the OnEnable on add
            // plus the second refusal. So each showing has to re-run OnEnable, even on a panel
            // that is already active.
            Assert.Equal(3, probes[0].Opened);
            Assert.Equal(2, probes[1].Opened);
            Assert.True(panels[0].activeSelf && panels[1].activeSelf);
            Assert.Same(panels[0].transform, canvas.GetChild(2)); // the panel shown last is in front
        }

        /// <summary>
        /// The prefab is built under an inactive parent so its components are configured without
        /// waking. It is then switched off and moved to the root to serve as the pool's template.
        /// Enabling a MessageDirectory must take one pooled copy, put its text on the label and
        /// leave that copy active.
        /// </summary>
        [Fact]
        public void EnabledMessageDirectoryShowsItsTextOnAPooledMessage()
        {
            var prefab = NewChild(Inactive("prefabs"), "message");
            prefab.AddComponent<RecycleObject>();
            var label = NewChild(prefab, "label");
            var text = label.AddComponent<TextMeshProUGUI>();
            var message = label.AddComponent<MessageComponent>();
            Set(message, "textMesh", text);
            prefab.SetActive(false);
            prefab.transform.SetParent(null);

            // The pool holds two copies, so one left free after the message means exactly one was
            // taken.
            var pool = PoolOf(prefab, 2);
            var factory = Factory("factory", pool);
            Make<MessageManager>(m => m.factory = factory);
            GameObject created = null;
            // Captures the object the factory hands out, since the test has no other reference to
            // it.
            factory.OnActionObjectCreated += go => created = go;

            Make<MessageDirectory>(d =>
            {
                d.textArea = "Oxygen low";
                Set(d, "pool", pool);
            });

            Assert.True(created.activeInHierarchy);
            Assert.Equal("Oxygen low", created.GetComponentInChildren<TextMeshProUGUI>().text);
            Assert.Equal(1, pool.objectsAvailable);
        }
    }
}
