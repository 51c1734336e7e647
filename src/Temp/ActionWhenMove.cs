using System;
using UnityEngine;

namespace Temp
{
    /// <summary>
    /// Turns per-frame movement input into one-shot callbacks: each callback fires only when the
    /// state changes, not every frame.
    /// </summary>
    public class ActionWhenMove : MonoBehaviour
    {
        /// <summary>
        /// Holds the nameof() of the last fired callback; it is the only thing that stops a
        /// callback repeating, so renaming a callback changes the stored strings too.
        /// </summary>
        public string currentState = string.Empty;

        public Action OnForward; // Callback action when the object moves forward.

        public Action OnBackward; // Callback action when the object moves backward.

        public Action OnLeft; // Callback action when the object moves left.

        public Action OnRight; // Callback action when the object moves right.

        public Action OnUp;

        public Action OnDown;

        public Action OnIdle;

        private bool onUpState;

        private bool onDownState;

        // Store the movement direction.
        private Vector3 moveDirection;

        // Public method to set the movement direction vector.
        public void SetDirection(Vector3 moveDirectionVar)
        {
            moveDirection = moveDirectionVar;
        }

        /// <summary>
        /// Vertical state wins over horizontal direction, so it is checked before any dot product.
        /// </summary>
        public void SetStateUpOrDown(bool stateUp, bool stateDown)
        {
            onUpState = stateUp;
            onDownState = stateDown;
        }

        private void Update()
        {
            CheckDirectionMove();
        }

        private void CheckDirectionMove()
        {
            // Normalize the movement direction to ensure it has a magnitude of 1.
            Vector3 direction = moveDirection.normalized;


            // Check if the player is moving upwards on the y-axis.
            if (onUpState)
            {
                if (currentState == nameof(OnUp))
                    return;

                currentState = nameof(OnUp);
                OnUp?.Invoke();
                return;
            }

            // Check if the player is moving downwards on the y-axis.
            if (onDownState)
            {
                if (currentState == nameof(OnDown))
                    return;

                currentState = nameof(OnDown);
                OnDown?.Invoke();
                return;
            }

            // Check if the direction is mainly forward (z-axis is positive).
            if (Vector3.Dot(direction, Vector3.forward) > 0.7f)
            {
                if (currentState == nameof(OnForward))
                    return;

                currentState = nameof(OnForward);
                OnForward?.Invoke();
                return;
            }


            if (Vector3.Dot(direction, Vector3.back) > 0.7f)
            {
                if (currentState == nameof(OnBackward))
                    return;

                currentState = nameof(OnBackward);
                OnBackward?.Invoke();
                return;
            }

            if (Vector3.Dot(direction, Vector3.right) > 0.7f)
            {
                if (currentState == nameof(OnRight))
                    return;

                currentState = nameof(OnRight);
                OnRight?.Invoke();
                return;
            }

            if (Vector3.Dot(direction, Vector3.left) > 0.7f)
            {
                if (currentState == nameof(OnLeft))
                    return;

                currentState = nameof(OnLeft);
                OnLeft?.Invoke();
                return;
            }

            // Only an exactly zero vector counts as idle; a small non-axis direction matches no
            // branch and leaves the last state unchanged.
            if (direction == Vector3.zero)
            {
                if (currentState == nameof(OnIdle))
                    return;

                currentState = nameof(OnIdle);
                OnIdle?.Invoke();
                return;
            }
        }
    }
}
