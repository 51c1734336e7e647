/*
 * Tests KeyboardAndroidAge, the age picker, against a slider capped at 100, a text field, an OK
 * button and three inactive age-group objects. Each group object carries a minimal feel, and the
 * three feels go in order into the picker's interactionFeelWhenSelected field. Every test starts
 * from MakePicker, which steps the loop once before any input is fed in. The theory moves the
 * slider, then calls UpdateAge and SetAge. It checks the text, the OK button, which group object
 * is active and the age read back after EngineLoop.Reset. The fact goes the other way: it types
 * into the field and calls EndEditAgeText.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.GeneralSystem.ToolsBuild.Android;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>
    /// The age picker: slider and text field agree, OK needs an age, the age is saved to the
    /// profile and the matching age group's feedback plays.
    /// </summary>
    public class PlayerAgeKeyboardTests : GameTest
    {
        /// <summary>
        /// Holds one picker's parts so a test can drive the slider and field and then inspect OK
        /// and the group objects.
        /// </summary>
        private sealed class Picker
        {
            public KeyboardAndroidAge Age;
            public Slider Slider;
            public TMP_InputField Text;
            public Button Ok;
            /// <summary>
            /// Ordered child, adult, senior, and index i matches feel i, so the theory's group 1 is
            /// adult and group 2 is senior.
            /// </summary>
            public GameObject[] Groups;
        }

        private static Picker MakePicker()
        {
            // A ProfileDataManager exists so SetAge has a profile to write into; the theory reads
            // agePlayer back from a new one after a reset.
            Make<ProfileDataManager>();
            var picker = new Picker
            {
                Slider = Make<Slider>(s => s.maxValue = 100f),
                Text = Make<TMP_InputField>(),
                Ok = Make<Button>(),
                Groups = new[] { new GameObject("child"), new GameObject("adult"), new GameObject("senior") }
            };
            // Each group starts inactive, so a group object asserted active can only have been
            // switched on by the feel the picker played.
            var feels = new InteractionFeelMinimal[3];
            for (var i = 0; i < feels.Length; i++)
            {
                var group = picker.Groups[i];
                group.SetActive(false);
                feels[i] = FeelMinimal(group);
            }

            // The private feel array is filled through Set, and a bare RectTransform panel serves
            // as uiElement.
            picker.Age = Make<KeyboardAndroidAge>(k =>
            {
                k.uiElement = new GameObject("panel", typeof(RectTransform)).GetComponent<RectTransform>();
                k.ageContainerEditText = picker.Text;
                k.sliderAge = picker.Slider;
                k.buttonOk = picker.Ok;
                Set(k, "interactionFeelWhenSelected", feels);
            });
            // One 60 Hz step lets the component's startup run; the theory expects OK to be off
            // before any age is chosen.
            EngineLoop.Step(1f / 60f);
            return picker;
        }

        /// <summary>
        /// Worked cases: slider 30 shows "30", saves 30 and plays group 1; slider 70 shows "65+"
        /// but saves 66, not 70.
        /// </summary>
        [Theory]
        [InlineData(30f, "30", 30, 1)]
        [InlineData(70f, "65+", 66, 2)] // above 65 shows "65+" and is kept in the top group
        public void SliderAgeIsShownSavedAndPlaysItsGroupFeedback(float slider, string text, int saved, int group)
        {
            var picker = MakePicker();
            Assert.False(picker.Ok.enabled);

            picker.Slider.value = slider;
            // UpdateAge mirrors the slider into the text and the OK button; SetAge then commits
            // the age and plays the group's feel.
            picker.Age.UpdateAge();
            picker.Age.SetAge();

            Assert.Equal(text, picker.Text.text);
            Assert.True(picker.Ok.enabled);
            Assert.True(picker.Groups[group].activeSelf);
            // Neither case falls in the child group, so its object must stay inactive.
            Assert.False(picker.Groups[0].activeSelf);
            // Reset drops the running objects, so the new manager's value cannot come from the
            // picker's own instance.
            EngineLoop.Reset();
            Assert.Equal(saved, Make<ProfileDataManager>().profile.agePlayer); // read back from the saved profile
        }

        [Fact]
        public void TypedAgeMovesTheSliderAndZeroKeepsOkOff()
        {
            var picker = MakePicker();

            // Typing 80 moves the slider to 80, but the field is rewritten to "65+": the slider
            // keeps the real value while the text is capped.
            picker.Text.text = "80";
            picker.Age.EndEditAgeText();
            Assert.Equal(80f, picker.Slider.value);
            Assert.Equal("65+", picker.Text.text);
            picker.Age.EndEditAgeText(); // the "65+" label itself
            // The slider stays at 80 after the label is submitted, so "65+" is not parsed into a
            // new slider value.
            Assert.Equal(80f, picker.Slider.value);

            picker.Text.text = ""; // a cleared field
            picker.Age.EndEditAgeText();
            // An empty field sets the slider to 0 rather than leaving it at 80.
            Assert.Equal(0f, picker.Slider.value);

            // At 0, UpdateAge shows "0" and leaves OK disabled, so zero is not accepted as an age.
            picker.Slider.value = 0f;
            picker.Age.UpdateAge();
            Assert.False(picker.Ok.enabled);
            Assert.Equal("0", picker.Text.text);
        }
    }
}
