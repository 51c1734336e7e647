/*
 * Each time the component is enabled, activates either the single element or every entry of
 * elements, chosen by mode. This happens at once, or after a delay when useTimeToEnable is set.
 */
using System;
using UnityEngine;

namespace RaldaLor.Scripts.UtilsBuild
{
    /// <summary>
    /// Enables one or several objects on enable, immediately or after timeToDisable seconds; the
    /// field name says disable but it activates.
    /// </summary>
    public class AutoEnable : MonoBehaviour
    {
        [SerializeField] private ModeEnable mode;

        [ConditionalHide("mode", (int)ModeEnable.One)] [SerializeField]
        private GameObject element;

        [ConditionalHide("mode", (int)ModeEnable.Multiple)] [SerializeField]
        private GameObject[] elements;

        [SerializeField] private bool useTimeToEnable = false;

        [ConditionalProperty(nameof(useTimeToEnable))]
        [Range(0.1f, 20f)] [SerializeField] private float timeToDisable;

        private void OnEnable()
        {
            if (useTimeToEnable)
            {
                Invoke(nameof(ActionEnable), timeToDisable);
            }
            else
            {
                ActionEnable();
            }
        }


        private void ActionEnable()
        {
            switch (mode)
            {
                case ModeEnable.One:
                    element.SetActive(true);
                    break;
                case ModeEnable.Multiple:
                    // A null entry in elements throws and leaves the entries after it inactive.
                    foreach (var target in elements)
                    {
                        target.SetActive(true);
                    }

                    break;
                default:
                    // An unknown mode value throws ArgumentOutOfRangeException, and the
                    // pending-call cleanup below is skipped.
                    throw new ArgumentOutOfRangeException();
            }

            // Any delayed call still pending is cancelled after a run, so re-enabling before the
            // delay ends does not activate the objects twice.
            CancelInvoke(nameof(ActionEnable));
        }

        private enum ModeEnable
        {
            One,
            Multiple
        }
    }
}
