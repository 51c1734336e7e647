/*
 * Moves a Rigidbody player with camera-relative forces, vertical impulses and a timed dash. Update
 * reads input, sets the vertical constraints and impulses, starts dashes, and passes the input to
 * RotationPlayer and ActionWhenMove. FixedUpdate applies the horizontal force and, during a dash,
 * an extra push. AutoAim halves _moveSpeed and calls ResetSpeed to restore it, and the level-start
 * handler overwrites the speed values.
 */
using System.Collections;
using UnityEngine;

namespace Temp
{
    public class UnderwaterPhysicsMovement : MonoBehaviour
    {
        public float _moveSpeed = 5f;

        public float directionYForce = 100f;

        private Vector3 moveDirection;

        public Transform cameraTransform;

        public Transform playerBody;

        public float coolDown = 0.9f;

        private Rigidbody _rb;

        public RotationPlayer rotationPlayer;

        public ActionWhenMove actionMovementPlayer;

        public float originalMoveSpeed;

        public float dashDistance = 10f;

        private bool canUseDash = true;

        [Header("========= DASH ===========")] public float dashDuration;

        private bool dashActive;

        public bool CanModifiedSpeed;

        private void Awake()
        {
            CanModifiedSpeed = true;
            _rb = GetComponent<Rigidbody>();
            rotationPlayer.Set(cameraTransform, _moveSpeed);
            // ResetSpeed restores the speed captured here until something else assigns
            // originalMoveSpeed. RotationPlayer receives only this Awake value of _moveSpeed from
            // this class.
            originalMoveSpeed = _moveSpeed;
        }


        private void FixedUpdate()
        {
            MoveRigidBody();

            if (dashActive)
            {
                Vector3 dir = _rb.linearVelocity.normalized;
                // Example: dashDistance 10 with a 0.02 s fixed step adds 0.2 m/s per step along
                // the horizontal velocity direction. Right after a dash starts, velocity is zero,
                // so normalized gives zero and nothing is added until the movement force has built
                // up some velocity.
                _rb.AddForce(new Vector3(dir.x, 0, dir.z) * (dashDistance * Time.fixedDeltaTime), ForceMode.VelocityChange);
            }
        }

        void Update()
        {
            MoveInput();

            // Space wins over LeftShift when both are held.
            if (Input.GetKey(KeyCode.Space))
            {
                MoveUp();
                actionMovementPlayer.SetStateUpOrDown(true, false);
            }
            else if (Input.GetKey(KeyCode.LeftShift))
            {
                MoveDown();
                actionMovementPlayer.SetStateUpOrDown(false, true);
            }
            else
            {
                // With no vertical key held, Y position is frozen so the player keeps its depth.
                // The vertical keys lift that freeze.
                _rb.constraints = RigidbodyConstraints.FreezeRotation |
                                  RigidbodyConstraints.FreezePositionY;
                actionMovementPlayer.SetStateUpOrDown(false, false);
            }

            if (Input.GetKeyDown(KeyCode.C))
            {
                // These returns leave Update entirely, so on a blocked press the rotation input,
                // the ActionWhenMove direction and the body yaw are not updated that frame.
                if (!canUseDash)
                    return;

                if (dashActive)
                    return;


                rotationPlayer.SetRotationDash(true);
                // The dash starts from rest. Velocity is cleared, gravity stays off until TimeDash
                // ends, and the cooldown and the duration run as separate coroutines.
                _rb.linearVelocity = Vector3.zero;
                canUseDash = false;
                StartCoroutine(ResetCoolDown());

                dashActive = true;
                StartCoroutine(TimeDash());
                _rb.useGravity = false;
            }

            rotationPlayer.SetRotate(moveDirection);
            actionMovementPlayer.SetDirection(moveDirection);


            if (rotationPlayer.canUse)
            {
                float currentCameraRotationY = cameraTransform.eulerAngles.y;
                // Turns the body a step each frame until its yaw is within 0.1 degrees of the
                // camera yaw, also after the camera stops turning.
                if (Mathf.Abs(Mathf.DeltaAngle(playerBody.eulerAngles.y, currentCameraRotationY)) > 0.1f)
                {
                    Quaternion targetRotation = Quaternion.Euler(0, currentCameraRotationY, 0);

                    playerBody.rotation = Quaternion.Slerp(playerBody.rotation,
                        targetRotation, Time.deltaTime * 5.0f);
                }
            }
        }

        void MoveInput()
        {
            float moveX = Input.GetAxis("Horizontal");

            // Move Forward / Backward
            float moveY = Input.GetAxis("Vertical");

            moveDirection = new Vector3(moveX, 0, moveY);
        }

        private void MoveRigidBody()
        {
            // Calculate force to apply
            Vector3 moveForce = cameraTransform.forward * (moveDirection.z * _moveSpeed * 10f);

            // Example: _moveSpeed 5 with full forward input gives a force of 50 along the camera
            // forward each physics step. It uses the default force mode, so the body's mass scales
            // the resulting acceleration.
            Vector3 sideForce = cameraTransform.right * (moveDirection.x * _moveSpeed * 10f);

            // Apply force to the Rigidbody
            _rb.AddForce(moveForce + sideForce);
        }

        private void MoveUp()
        {
            // When CanModifiedSpeed is false, the constraints and impulse are skipped, yet Update
            // still reports the up or down state to ActionWhenMove.
            if (!CanModifiedSpeed)
                return;

            _rb.constraints = RigidbodyConstraints.FreezeRotation;
            MoveDirectionY(true);
        }

        private void MoveDown()
        {
            if (!CanModifiedSpeed)
                return;

            _rb.constraints = RigidbodyConstraints.FreezeRotation;
            MoveDirectionY(false);
        }

        private void MoveDirectionY(bool up)
        {
            float directionForce = directionYForce;

            if (!up)
            {
                directionForce = -directionYForce;
            }


            // Vertical velocity is cleared before each impulse, so holding the key gives repeated
            // fixed impulses rather than accumulating speed. The impulse goes straight into the
            // velocity: a force added in several frames before one physics step would add up.
            Vector3 playerVel = _rb.linearVelocity;
            playerVel = new Vector3(playerVel.x, 0, playerVel.z);
            _rb.linearVelocity = playerVel;

            _rb.linearVelocity += transform.up * (directionForce / _rb.mass);
        }

        IEnumerator ResetCoolDown()
        {
            yield return new WaitForSeconds(coolDown);
            canUseDash = true;
        }

        IEnumerator TimeDash()
        {
            yield return new WaitForSeconds(dashDuration);
            dashActive = false;
            _rb.useGravity = true;
            // Velocity is zeroed when the dash ends, so the player stops instead of keeping the
            // dash speed.
            _rb.linearVelocity = Vector3.zero;
            rotationPlayer.SetRotationDash(false);
        }

        public void ResetSpeed()
        {
            CanModifiedSpeed = true;
            _moveSpeed = originalMoveSpeed;
        }
    }
}
