/*
 * Attaches pointer enter and exit handlers to a set of buttons at Awake. When the matching flag is
 * set, it plays a shared feel effect as the pointer moves onto or off any of those buttons. Each
 * button gets an added EventTrigger holding both entries, so the buttons array must be filled
 * before Awake runs.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{

    public class InterfaceFeelGroup : MonoBehaviour
    {

        #region Serializeble

        public Button[] buttons;

        [SerializeField] private bool useFeelEventWhenEnter;

        [ConditionalProperty(nameof(useFeelEventWhenEnter))]
        [SerializeField] private InteractionFeelComponent interactionFeelComponentWhenEnter;

        [SerializeField] private bool useFeelEventWhenExit;

        [ConditionalProperty(nameof(useFeelEventWhenExit))]
        [SerializeField] private InteractionFeelComponent interactionFeelComponentWhenExit;

        #endregion

        #region Methods

        private void Awake()
        {
            for (var i = 0; i < buttons.Length; i++)
            {
                // Copies the loop counter so each enter listener keeps its own index instead of
                // sharing the final value of i.
                var buttonIndex = i;

                var eventTrigger = buttons[i].gameObject.AddComponent<EventTrigger>();
                var pointerEnter = new EventTrigger.Entry {eventID = EventTriggerType.PointerEnter};
                pointerEnter.callback.AddListener((data) => { OnPointerEnter(buttonIndex); });
                eventTrigger.triggers.Add(pointerEnter);

                // Eventos para PointerExit
                var pointerExit = new EventTrigger.Entry {eventID = EventTriggerType.PointerExit};
                pointerExit.callback.AddListener((data) => { OnPointerExit(); });
                eventTrigger.triggers.Add(pointerExit);
            }
        }

        private void OnPointerEnter(int index)
        {
            // With the flag off the effect reference is never read, so it may be left empty.
            if (useFeelEventWhenEnter)
            {
                interactionFeelComponentWhenEnter.FeelEvent();
            }
        }

        private void OnPointerExit()
        {
            // Same rule as on enter: the exit effect is read only when its flag is set.
            if (useFeelEventWhenExit)
            {
                interactionFeelComponentWhenExit.FeelEvent();   
            }
        }

        #endregion

    }

}
