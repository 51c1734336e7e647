using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RaldaLor.Scripts.GeneralSystem.InputPlayerBuild
{
    /// <summary>
    /// Touch button that reports press and release separately, so a control can stay on while the
    /// button is held: onPointerDown fires when the pointer goes down on it, onPointerUp when it is
    /// lifted.
    /// </summary>
    public class ButtonEventsPlayer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        // ReSharper disable InconsistentNaming
        public event Action onPointerDown;
        public event Action onPointerUp;
        // ReSharper restore InconsistentNaming

        public void OnPointerDown(PointerEventData eventData)
        {
            onPointerDown?.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            onPointerUp?.Invoke();
        }
    }
}
