/*
 * Moves selection through a fixed array of UI buttons in response to directional input. Up selects
 * the previous button and down selects the next one, and the index stops at the ends of the array.
 */
using UnityEngine;
using UnityEngine.UI;
using RaldaLor.Scripts.GeneralSystem.InputPlayerBuild;

namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Interface
{
    public class InterfaceSelector : MonoBehaviour
    {
        public Button[] buttons;
        /// <summary>
        /// Must be a valid index into buttons by the first input, because SelectButton reads it
        /// before changing it.
        /// </summary>
        public int currentButtonIndex;

        /// <summary>
        /// Goes up by one on each up input and returns to 0 when it reaches 2, so it alternates
        /// between 0 and 1.
        /// </summary>
        int _canUse;
        
        InputReaderActions inputReaderActions;

        void Start()
        {
            inputReaderActions = InputReaderActions.Instance;

            if (inputReaderActions != null)
                inputReaderActions.DirectionUi += OnUiDirection;
        }

        void OnUiDirection(Vector2 value)
        {
            // Only the vertical part of the input is read; y equal to 0 changes nothing.
            if (value.y > 0)
            {
                _canUse += 1;

                SelectButton(currentButtonIndex - 1);
            }
            else if (value.y < 0)
            {
                SelectButton(currentButtonIndex + 1);
            }

            if (_canUse == 2)
            {
                _canUse = 0;
            }
        }

        void SelectButton(int newIndex)
        {
            // Example with 3 buttons: pressing up at index 0 asks for -1, which clamps to 0, so
            // the first button stays selected. The array must hold at least one button.
            newIndex = Mathf.Clamp(newIndex, 0, buttons.Length - 1);

            buttons[currentButtonIndex].Select();
            currentButtonIndex = newIndex;
            buttons[currentButtonIndex].Select();
        }
    }
}
