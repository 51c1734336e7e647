using System;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.ToolsBuild.Android
{
    /// <summary>
    /// Age picker that moves its panel above the on-screen keyboard and keeps the slider and text
    /// field in step.
    /// </summary>
    public class KeyboardAndroidAge : MonoBehaviour
    {
        public RectTransform uiElement; // O elemento UI que será deslocado
        public TMP_InputField ageContainerEditText;
        public Slider sliderAge;
        public Button buttonOk;
        private int _ageSelected;
        private bool _isKeyboardVisible; // Flag para verificar se o teclado está visível

        private float _keyboardHeight; // Altura do teclado

        private Vector3 _originalPosition;
        
        
        
        [SerializeField] private InteractionFeelMinimal[] interactionFeelWhenSelected;

        private void Start()
        {
            // Armazena a posição original do elemento UI
            _originalPosition = uiElement.localPosition;
            // OK stays off until a positive age is chosen.
            buttonOk.enabled = false;
            
        }

        private void Update()
        {
            // Only runs on mobile; in the editor the panel never moves.
            if (Application.isMobilePlatform)
            {
                // Verifica se o teclado está visível
                if (TouchScreenKeyboard.visible)
                {
                    // The height is read once, on the change from hidden to visible, so a keyboard
                    // resized while open does not move the panel again.
                    if (!_isKeyboardVisible)
                    {
                        _isKeyboardVisible = true;
                        _keyboardHeight = GetKeyboardHeight();
                        MoveUI(true);
                    }
                }
                else
                {
                    if (_isKeyboardVisible)
                    {
                        _isKeyboardVisible = false;
                        MoveUI(false);
                    }
                }
            }
        }
        
        /// <summary>
        /// Call by a Event Unity
        /// </summary>
        public void UpdateAge()
        {
            // A slider value of zero leaves OK disabled.
            buttonOk.enabled = sliderAge.value > 0;

            // Ages above 65 show "65+" and are stored as 66, a value that SetAge groups into the
            // top bucket.
            if (sliderAge.value > 65)
            {
                ageContainerEditText.text = 65 + "+";
                _ageSelected = 66;
            }
            else
            {
                // Invariant Culture: padrão decimal = ""."
                ageContainerEditText.text = sliderAge.value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // InvariantCulture output can be parsed back here; a fractional slider value would
                // make ToInt32 throw, so the slider needs whole numbers.
                var age = Convert.ToInt32(ageContainerEditText.text);
                sliderAge.value = age;
                _ageSelected = age;
            }
        }

        /// <summary>
        /// Call by a Event Unity
        /// </summary>
        public void EndEditAgeText()
        {
            // "65+" is the label of a slider above 65, so it leaves the slider where it is; empty or
            // non-numeric text reads as 0.
            if (ageContainerEditText.text != 65 + "+")
            {
                int.TryParse(ageContainerEditText.text, out var typedAge);
                sliderAge.value = typedAge;
            }

            if (sliderAge.value > 65)
            {
                ageContainerEditText.text = 65 + "+";
                _ageSelected = 66;
            }
        }

        public void SetAge()
        {
            ProfileDataManager.Instance.SetAge(_ageSelected);

            // A null array skips the feedback, but the age has already been saved by this point.
            if (interactionFeelWhenSelected == null)
            {
                return;
            }
            
            // Buckets are 0-18, 19-40 and 41-66; the array needs at least three entries, and other
            // values trigger nothing.
            switch (_ageSelected)
            {
                case >= 0 and <= 18:
                    interactionFeelWhenSelected[0].ExecuteFeeling(true);
                    break;
                case > 18 and <= 40:
                    interactionFeelWhenSelected[1].ExecuteFeeling(true);
                    break;
                case > 40 and <= 66:
                    interactionFeelWhenSelected[2].ExecuteFeeling(true);
                    break;
            }
        }
        
        private static float GetKeyboardHeight()
        {
            return TouchScreenKeyboard.area.height;
        }

        private void MoveUI(bool keyboardVisible)
        {
            if (keyboardVisible)
            {
                // Desloca o elemento UI para cima
                uiElement.localPosition = _originalPosition + new Vector3(0, _keyboardHeight, 0);
            }
            else
            {
                // Retorna o elemento UI à posição original
                uiElement.localPosition = _originalPosition;
            }
        }
    }
}
