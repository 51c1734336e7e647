/*
 * Spins this object relative to fatherRotation every LateUpdate until gameplay mode is on. Outside
 * gameplay it adds a spin that grows with unscaled time; in gameplay it copies the parent rotation
 * exactly. While enabled it listens to the ship game manager's gameplay-state event, and an End
 * state switches it back to spinning.
 */
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using UnityEngine;
using static RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships.GameManagerShip;

namespace RaldaLor.Scripts.GeneralSystem
{
    public class CameraTemp : MonoBehaviour
    {
        public Transform fatherRotation;
        private const float RotationSpeed = 10f;
        public Vector3 rotationSpeed2 = new(RotationSpeed, RotationSpeed, RotationSpeed);
        private bool _isInGameplay;

        private void Start()
        {
           
        }

        /// <summary>
        /// LateUpdate runs after all Update calls, so it reads fatherRotation after this frame's
        /// movement has been applied.
        /// </summary>
        private void LateUpdate()
        {
            if (_isInGameplay)
            {
                transform.rotation = fatherRotation.rotation;
                return;
            }

            // The angles grow linearly with unscaled time, so the spin keeps going while
            // Time.timeScale is 0; e.g. at 3 s with 10 on each axis the angles are (30, 30, 30)
            // degrees.
            var rotation = Quaternion.Euler(rotationSpeed2 * Time.unscaledTime);
            // The parent rotation comes first in the product, so the spin is applied in the
            // parent's local frame.
            transform.rotation = fatherRotation.rotation * rotation;

        }

        private void OnEnable()
        {
            // GameManagerShip.Instance must already exist when this is enabled; the matching
            // removal in OnDisable stops callbacks reaching a disabled component.
            Instance.OnStateGameplay += ChangeGameplay;

        }

        private void OnDisable()
        {
            Instance.OnStateGameplay -= ChangeGameplay;
        }

        private void StartTravel()
        {
            _isInGameplay = true;
        }
        
        private void ChangeGameplay(GameManagerStateGameplay state)
        {
            switch (state)
            {
                case GameManagerStateGameplay.None:
                    break;
                case GameManagerStateGameplay.Start:
                    break;
                case GameManagerStateGameplay.Restart:
                    break;
                case GameManagerStateGameplay.End:
                    // End is the only state that changes the mode; every other state leaves the
                    // flag as it is.
                    _isInGameplay = false;
                    break;
                case GameManagerStateGameplay.CompleteLevel:
                    break;
                case GameManagerStateGameplay.Pause:
                    break;
                case GameManagerStateGameplay.Resume:
                    break;
            }
        }
    }
}
