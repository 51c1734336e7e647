// Stand-in for Unity's UnityEngine.EventSystems (Unity UI package): UIBehaviour (base of the UI components),
// EventSystem (current, the selected object; selecting sends OnDeselect/OnSelect to the handlers on the objects),
// EventTrigger with its entries (the matching entries fire when a pointer/select event reaches it), the handler
// interfaces, BaseEventData and PointerEventData. Nothing here reads a mouse: the host or a test sends an event
// with ExecuteEvents.Execute (stand-in for the input module's part).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// UIBehaviour is empty here, unlike Unity's, which declares the virtual lifecycle methods and
    /// IsActive, so EventSystem declares OnEnable and OnDisable itself.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class BaseEventData
    {
        /// <summary>
        /// In this stub the event system argument is dropped and the object holds nothing; Unity's
        /// BaseEventData keeps it and exposes selectedObject and currentInputModule through it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// Unlike Unity's PointerEventData, this one has no position, button, press or raycast
        /// fields.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> Systems = new List<EventSystem>();

        [NonSerialized] private GameObject _selected;
        [NonSerialized] private bool _selecting;

        // The first enabled event system.
        public static EventSystem current => Systems.Count > 0 ? Systems[0] : null;

        public GameObject currentSelectedGameObject => _selected;

        public bool alreadySelecting => _selecting;

        protected virtual void OnEnable()
        {
            Systems.Add(this);
        }

        protected virtual void OnDisable()
        {
            Systems.Remove(this);
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (_selecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            _selecting = true;
            try
            {
                if (selected == _selected) return;
                var data = new BaseEventData(this);
                ExecuteEvents.Execute(_selected, data, ExecuteEvents.deselectHandler);
                _selected = selected;
                ExecuteEvents.Execute(_selected, data, ExecuteEvents.selectHandler);
            }
            finally
            {
                _selecting = false;
            }
        }
    }

    // Stand-in for the ExecuteEvents helper: calls a handler interface on every enabled component of a GameObject.
    public static class ExecuteEvents
    {
        public delegate void EventFunction<in T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);

        public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } =
            (h, d) => h.OnPointerDown((PointerEventData)d);

        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } =
            (h, d) => h.OnPointerUp((PointerEventData)d);

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
            where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            bool handled = false;
            foreach (Component c in target.components.ToArray())
            {
                if (!(c is T handler)) continue;
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                handled = true;
            }
            return handled;
        }
    }

    /// <summary>
    /// Only five of Unity's trigger types exist here, with Unity's values; Unity also has
    /// PointerDown, PointerUp, drag, scroll, submit and cancel types.
    /// </summary>
    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerClick = 4,
        Select = 9,
        Deselect = 10
    }

    /// <summary>
    /// Unity's EventTrigger handles every trigger type, but this one implements only four handler
    /// interfaces, so PointerClick entries, the default eventID, never fire.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler,
        IDeselectHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        [SerializeField] private List<Entry> m_Delegates;

        public List<Entry> triggers
        {
            get => m_Delegates ?? (m_Delegates = new List<Entry>());
            set => m_Delegates = value;
        }

        private void Fire(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray())
            {
                if (entry.eventID == id && entry.callback != null) entry.callback.Invoke(eventData);
            }
        }

        public virtual void OnPointerEnter(PointerEventData eventData) => Fire(EventTriggerType.PointerEnter, eventData);

        public virtual void OnPointerExit(PointerEventData eventData) => Fire(EventTriggerType.PointerExit, eventData);

        public virtual void OnSelect(BaseEventData eventData) => Fire(EventTriggerType.Select, eventData);

        public virtual void OnDeselect(BaseEventData eventData) => Fire(EventTriggerType.Deselect, eventData);
    }
}
