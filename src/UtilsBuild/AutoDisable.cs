/*
 * Deactivates one object or a list of objects each time this component is enabled, either at once
 * or after timeToDisable seconds, depending on useTimeToDisable. The mode field selects whether
 * the single target or the array is used.
 */
using System;
using UnityEngine;

namespace RaldaLor.Scripts.UtilsBuild
{
    public class AutoDisable : MonoBehaviour
    {
        [SerializeField] private ModeDisable mode;

        [ConditionalHide("mode", (int)ModeDisable.One)] [SerializeField]
        private GameObject element;

        [ConditionalHide("mode", (int)ModeDisable.Multiple)] [SerializeField]
        private GameObject[] elements;

        [SerializeField] private bool useTimeToDisable = false;

        [ConditionalProperty(nameof(useTimeToDisable))]
        [Range(0.1f, 20f)] [SerializeField] private float timeToDisable;

        private void OnEnable()
        {
            if (useTimeToDisable)
            {
                Invoke(nameof(ActionDisable), timeToDisable);
            }
            else
            {
                ActionDisable();
            }
        }

        private void ActionDisable()
        {
            switch (mode)
            {
                case ModeDisable.One:
                    element.SetActive(false);
                    break;
                case ModeDisable.Multiple:
                    // Every element must be assigned. A null entry throws and leaves the later
                    // entries active.
                    foreach (var target in elements)
                    {
                        target.SetActive(false);
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Pending calls are cleared after each run. If the component was enabled again before
            // the timer fired, the first call to fire cancels the queued duplicates.
            CancelInvoke(nameof(ActionDisable));
        }

        private enum ModeDisable
        {
            One,
            Multiple
        }
    }
}
