/*
 * Tilts an orientation object toward the current movement input while keeping its own yaw, and
 * eases it back to level when there is no input. The movement code passes the input each frame
 * through SetRotate and a speed once through Set. AutoAim switches the whole behaviour off through
 * canUse while aiming, and SetRotationDash swaps in a steeper tilt for a dash.
 */
using UnityEngine;

namespace Temp
{
    public class RotationPlayer : MonoBehaviour
    {
        public Transform playerOriginal;

        public Transform orientationObject;

        public Transform cameraTransform;

        public float rotationFactorPerFrame = 0.1f;

        public float tiltAngle = 25f;

        public float tiltAngleDash = 60;

        public float threshold = 1f;
        [HideInInspector] public bool canUse = true;

        private float _moveSpeed;

        private Vector3 _moveDirection;

        private float originalTiltAngle;

        void Update()
        {
            if (!canUse)
                return;
            HandleRotation();
        }

        public void SetRotationDash(bool state)
        {
            if (state)
            {
                // The saved angle is what the false call restores, so calls must come in
                // true-then-false pairs. A false call with no earlier true call sets tiltAngle to
                // 0, the field's default.
                originalTiltAngle = tiltAngle;
                tiltAngle = tiltAngleDash;
            }
            else
            {
                tiltAngle = originalTiltAngle;
            }
        }

        public void Set(Transform cameraTransformation, float moveSpeed)
        {
            _moveSpeed = moveSpeed;
        }

        public void SetRotate(Vector3 direction)
        {
            _moveDirection = direction;
        }

        /// <summary>
        /// Both branches Slerp by rotationFactorPerFrame each frame. At 0.1, a 20° gap shrinks to
        /// 18° and then 16.2°, so the easing speed depends on frame rate.
        /// </summary>
        private void HandleRotation()
        {
            if (_moveDirection == Vector3.zero)
            {
                Vector3 rotation = orientationObject.rotation.eulerAngles;
                // NormalizeAngle maps Unity's 0 to 360 Euler range to -180 to 180. A 350° angle
                // reads as -10° and counts as a 10° tilt against threshold.
                float xRotation = NormalizeAngle(rotation.x);
                float zRotation = NormalizeAngle(rotation.z);

                // Check if the x or z rotation is not close to zero.
                if (Mathf.Abs(xRotation) >= threshold || Mathf.Abs(zRotation) >= threshold)
                {
                    // Smoothly reset the x and z rotation to zero while keeping the y rotation.
                    Quaternion targetRot = Quaternion.identity;
                    targetRot *= Quaternion.Euler(0f, 0f, 0f);
                    // The result keeps only the object's current yaw with zero pitch and roll, so
                    // the slerp below levels the object without turning it.
                    targetRot = Quaternion.Euler(targetRot.eulerAngles.x, orientationObject.rotation.eulerAngles.y,
                        targetRot.eulerAngles.z);

                    // Smoothly interpolate to the target rotation only if there is a significant change.
                    orientationObject.rotation =
                        Quaternion.Slerp(orientationObject.rotation, targetRot, rotationFactorPerFrame);
                }

                return;
            }

            // Rotate and move toward the movement direction
            Transform camera = cameraTransform.transform;
            Vector3 forwardRelative = camera.forward * (_moveDirection.z * _moveSpeed * 10f * Time.unscaledTime);

            Vector3 moveDir = camera.right * (_moveDirection.x * _moveSpeed * 10f * Time.unscaledTime) +
                              forwardRelative;
            // If Set was given a speed of zero, this vector is zero and the object keeps its
            // current rotation.
            if (moveDir == Vector3.zero)
                return;

            // Calculate target rotation based on movement direction
            Vector3 movementDir = _moveDirection.normalized;

            // LookRotation supplies a heading that is later overwritten by the object's own yaw,
            // so only the pitch and roll of the combined rotation take effect.
            Quaternion targetRotation = Quaternion.LookRotation(movementDir);

            // Example with tiltAngle 25: pure forward input (0,0,1) gives a pitch of 25°, and pure
            // right input (1,0,0) gives a roll of -25°.
            float tiltAmountForward = -movementDir.z * -tiltAngle;
            float tiltAmountSideways = movementDir.x * -tiltAngle;

            // Apply tilt based on movement direction
            targetRotation *= Quaternion.Euler(tiltAmountForward, 0, tiltAmountSideways);

            // Preserve the camera's y-axis rotation
            targetRotation = Quaternion.Euler(targetRotation.eulerAngles.x,
                orientationObject.rotation.eulerAngles.y, targetRotation.eulerAngles.z);

            // Smoothly interpolate towards the target rotation
            orientationObject.rotation =
                Quaternion.Slerp(orientationObject.rotation, targetRotation, rotationFactorPerFrame);
        }

        private static float NormalizeAngle(float angle)
        {
            return angle > 180 ? angle - 360 : angle;
        }
    }
}
