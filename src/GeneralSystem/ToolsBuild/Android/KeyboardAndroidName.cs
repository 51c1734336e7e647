using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.ToolsBuild.Android
{
    
    
    /// <summary>
    /// Name entry panel that moves above the on-screen keyboard and shows a character count against
    /// 16.
    /// </summary>
    public class KeyboardAndroidName : MonoBehaviour
    {
        public RectTransform uiElement; // O elemento UI que será deslocado
        public TextMeshProUGUI nameContainerEditText;
        public TextMeshProUGUI indicatorCount;
        public Button buttonOk;
        private bool _isKeyboardVisible; // Flag para verificar se o teclado está visível

        private float _keyboardHeight; // Altura do teclado

        private Vector3 _originalPosition;

        private void Start()
        {
            // Armazena a posição original do elemento UI
            _originalPosition = uiElement.localPosition;
        }

        /// <summary>
        /// The same hidden-to-visible edge detection as the age panel; the height is read only when
        /// the keyboard opens.
        /// </summary>
        private void Update()
        {
            if (Application.isMobilePlatform)
            {
                // Verifica se o teclado está visível
                if (TouchScreenKeyboard.visible)
                {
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
        public void UpdateCountCharacter()
        {
            var characterCount = GetCharacterCount(nameContainerEditText);

            // 16 appears only in the label; the count itself is not capped here.
            indicatorCount.text = characterCount + "/16";

            // At least 4 characters are needed to enable OK; 3 of 16 leaves it disabled.
            buttonOk.enabled = characterCount >= 4;
        }
        
        private static int GetCharacterCount(TMP_Text textMeshProUGUI)
        {
            // This is the raw string length, so markup or surrogate pairs inside the text add to
            // the count.
            return textMeshProUGUI.text.Length;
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
