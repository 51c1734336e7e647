// Stand-in for the Input System package (UnityEngine.InputSystem): InputAction with its started/performed/canceled
// callbacks and InputAction.CallbackContext. A plain stand-in for the input devices: there are no devices, the host
// or a test raises an action's phases with a value through the stand-in-only InputAction.Raise.
using System;

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Disabled,
        Waiting,
        Started,
        Performed,
        Canceled
    }

    public class InputAction
    {
        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        private InputActionPhase _phase = InputActionPhase.Disabled;

        public InputAction(string name = null)
        {
            this.name = name;
        }

        public string name { get; }

        public bool enabled => _phase != InputActionPhase.Disabled;

        public void Enable()
        {
            if (enabled) return;
            _phase = InputActionPhase.Waiting;
        }

        /// <summary>Disabling an action that is in progress cancels it first, as the Input System does.</summary>
        public void Disable()
        {
            if (!enabled) return;
            if (_phase == InputActionPhase.Started || _phase == InputActionPhase.Performed)
            {
                Raise(InputActionPhase.Canceled, null);
            }
            _phase = InputActionPhase.Disabled;
        }

        /// <summary>
        /// Stand-in only: what a device would cause. Fires the listeners of that phase (started, performed or
        /// canceled) with a context carrying the value. Ignored while the action is disabled.
        /// </summary>
        public void Raise(InputActionPhase phase, object value)
        {
            if (!enabled) return;
            Action<CallbackContext> listeners;
            switch (phase)
            {
                case InputActionPhase.Started:
                    listeners = started;
                    break;
                case InputActionPhase.Performed:
                    listeners = performed;
                    break;
                case InputActionPhase.Canceled:
                    listeners = canceled;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(phase), phase, "Only Started, Performed or Canceled can be raised");
            }
            _phase = phase;
            listeners?.Invoke(new CallbackContext(phase, value));
            if (phase == InputActionPhase.Canceled && _phase == InputActionPhase.Canceled)
            {
                _phase = InputActionPhase.Waiting;
            }
        }

        public struct CallbackContext
        {
            private readonly object _value;

            internal CallbackContext(InputActionPhase phase, object value)
            {
                this.phase = phase;
                _value = value;
            }

            public InputActionPhase phase { get; }

            public bool started => phase == InputActionPhase.Started;

            public bool performed => phase == InputActionPhase.Performed;

            public bool canceled => phase == InputActionPhase.Canceled;

            /// <summary>The raised value as T (a canceled or value-less phase reads as default).</summary>
            public TValue ReadValue<TValue>() where TValue : struct
            {
                if (_value == null) return default;
                if (_value is TValue value) return value;
                if (_value is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(TValue)))
                {
                    return (TValue)Convert.ChangeType(_value, typeof(TValue));
                }
                throw new InvalidOperationException(
                    $"Cannot read value of type '{typeof(TValue).Name}' from an action whose value is '{_value.GetType().Name}'");
            }
        }
    }
}
