/*
 * Listens for the option-menu input and, on a press, fires the option menu interaction. The first
 * OnEnable runs before Start, while the reader is still null, so the subscription is made in
 * Start. Later disable and enable cycles remove and re-add the handler.
 */
using RaldaLor.Scripts.GeneralSystem.InputPlayerBuild;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Interface
{
    public class GeneralInterfaceManager : MonoBehaviour
    {
        [Space(4)]
        [Header("Main Menu")]
        public bool hasOptionMenu;
        [SerializeField] InteractionFeelComponent interactionWithOptionMenu;

        [Space(4)]
        InputReaderActions inputReaderActions;

        void Start()
        {
            // If no input reader exists when Start runs, nothing is subscribed and the menu cannot
            // be opened from input.
            inputReaderActions = InputReaderActions.Instance;

            if (inputReaderActions != null)
            {
                inputReaderActions.OptionMenuEvent += OpenOptionMenu;
            }
        }

        void OnEnable()
        {
            if (inputReaderActions != null)
                inputReaderActions.OptionMenuEvent += OpenOptionMenu;
        }
        
        void OnDisable()
        {
            if (inputReaderActions != null)
                inputReaderActions.OptionMenuEvent -= OpenOptionMenu;
        }

        void OpenOptionMenu(bool pressed)
        {
            // Releases arrive as false and are ignored, so one press triggers the menu once.
            if (!pressed)
                return;

            interactionWithOptionMenu.FeelGeneric();
        }
    }
}
