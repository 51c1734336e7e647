/*
 * Binds one UI element to the behaviour chosen by typeInterface. In Text mode it follows
 * dataItemSettings.OnValueChange while enabled and writes each new string to textData, either
 * unchanged or turned from seconds into mm:ss. In Button mode it wires the button click to
 * InteractionFeelComponent.FeelGeneric. Label and Slide do nothing here. Handlers are added in
 * OnEnable and removed in OnDisable, so toggling the object does not stack them.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow;
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class InterfaceAction : MonoBehaviour
    {
        /// <summary>
        /// Chooses how UpdateData formats an incoming value: Plain copies it, and Minutes reads it
        /// as a whole number of seconds.
        /// </summary>
        private enum TypeFormatText : byte
        {
            Plain,
            Minutes
        }

        [Header("General Settings")]
        [SerializeField] private TypeInterface typeInterface;

        [Header("Text Settings")]
        [ConditionalHide(nameof(typeInterface), (int)TypeInterface.Text)] [SerializeField]
        private DataItemSettings dataItemSettings;

        [ConditionalHide(nameof(typeInterface), (int)TypeInterface.Text)] [SerializeField]
        private TextMeshProUGUI textData;
        
        [ConditionalHide(nameof(typeInterface), (int)TypeInterface.Text)] [SerializeField]
        private TypeFormatText typeFormatText;

        [ConditionalHide(nameof(typeInterface), (int)TypeInterface.Text)] [SerializeField]
        private bool useFeelComponentUi;
        
        [Header("Button Settings")]
        [ConditionalHide(nameof(typeInterface), (int)TypeInterface.Button)] [SerializeField]
        private Button buttonAction;

        [ConditionalHide(nameof(typeInterface), (int)TypeInterface.Button)] [SerializeField]
        private InteractionFeelComponent interactionFeelComponent;

        /// <summary>
        /// Only the fields for the chosen mode are checked. A missing button or feel component logs
        /// an error, but the component stays enabled. An unlisted enum value throws.
        /// </summary>
        private void OnEnable()
        {
            switch (typeInterface)
            {
                case TypeInterface.Text:
                    dataItemSettings.OnValueChange += UpdateData;
                    break;
                case TypeInterface.Button:
                    if (buttonAction == null)
                    {
                        GameLog.LogError("Required button, fixed", this.gameObject);
                    }
                    else
                    {
                        buttonAction.onClick.AddListener(ButtonPressed);
                    }

                    if (interactionFeelComponent == null)
                    {
                        GameLog.LogError("Required interactionFeelComponent, fixed", this.gameObject);
                    }

                    break;
                case TypeInterface.Label:
                case TypeInterface.Slide:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Mirrors OnEnable; the null check keeps a missing button from throwing on disable.
        /// </summary>
        private void OnDisable()
        {
            switch (typeInterface)
            {
                case TypeInterface.Text:
                    dataItemSettings.OnValueChange -= UpdateData;
                    break;
                case TypeInterface.Button:
                    if (buttonAction != null)
                    {
                        buttonAction.onClick.RemoveListener(ButtonPressed);
                    }

                    break;
                case TypeInterface.Label:
                case TypeInterface.Slide:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// In Minutes mode the value must parse as an integer. Convert.ToInt32 throws
        /// FormatException on any other text, and a null string becomes 0, which shows as 00:00.
        /// </summary>
        private void UpdateData(string value)
        {
            string result;
            switch (typeFormatText)
            {
                case TypeFormatText.Plain:
                    result = value;
                    break;
                    
                case TypeFormatText.Minutes:
                    var time = TimeSpan.FromSeconds(Convert.ToInt32(value));

                    // TotalMinutes is cast to int so minutes do not wrap at the hour: 3725 seconds
                    // gives 62:05, and 59 seconds gives 00:59.
                    result = $"{(int)time.TotalMinutes:00}" + ":" + $"{time.Seconds:00}";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            UpdateText(textData, result);
        }
        
        private static void UpdateText(TMP_Text text, string value)
        {
            text.text = value;
        }
        

        /// <summary>
        /// Runs on each click of buttonAction. The feel component is called without a null check,
        /// so it must be assigned in Button mode.
        /// </summary>
        private void ButtonPressed()
        {
            Debug.Log("pressionado");
            interactionFeelComponent.FeelGeneric();
        }
    }
}
