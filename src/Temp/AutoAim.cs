/*
 * Holding the right mouse button locks onto the nearest target inside a cone in front of the
 * camera and puts the player into an aiming mode, and releasing it restores the third-person
 * setup. On press, FindClosestTarget picks the target. If one is found, free body rotation is
 * turned off, movement speed may be halved, the camera manager switches to its aiming camera, the
 * aim animation starts and the pistol is shown. While aiming, the body is turned to face the
 * target every frame. On release, speed, rotation, camera, animation and pistol are all reset.
 */
using UnityEngine;

namespace Temp
{
    public class AutoAim : MonoBehaviour
    {
        private bool modeFps;

        public float range = 40f;

        public float aimAngle = 45f;

        public LayerMask targetLayer;

        public Transform playerCamera;

        public Transform target;

        public RotationPlayer rotationPlayer;

        public Transform bodyPlayer;

        public GameObject pistol43;

        public UnderwaterPhysicsMovement underwaterPhysicsMovement;

        /// <summary>
        /// OverlapSphereNonAlloc writes into this buffer and never grows it, so each search
        /// considers at most its length (5 by default) of the colliders in range.
        /// </summary>
        public Collider[] colliders = new Collider[5];

        private Transform targetBefore;

        private float lastCameraRotationY;

        private void Awake()
        {
            lastCameraRotationY = playerCamera.eulerAngles.y;
            pistol43.SetActive(false);
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(1))
            {
                if (!modeFps)
                {
                    // The target is chosen once, when the button is pressed. Holding the button
                    // does not search again, so the lock stays until release.
                    target = FindClosestTarget();
                    if (target != null)
                    {
                        modeFps = true;
                        rotationPlayer.canUse = false;
                        targetBefore = target;
                        if (underwaterPhysicsMovement.CanModifiedSpeed)
                        {
                            // On release, ResetSpeed restores originalMoveSpeed rather than
                            // doubling the speed back, so repeated aims do not keep halving it.
                            underwaterPhysicsMovement._moveSpeed /= 2;
                        }

                        CameraPlayerManager.Instance.SetCameraFps(target);
                        AnimationPlayer.Instance.SetAnimToAim();
                        pistol43.SetActive(true);
                    }
                    else
                    {
                        modeFps = false;
                        Debug.LogWarning("No target found");
                    }
                }
            }
            else if (Input.GetMouseButtonUp(1))
            {
                if (modeFps)
                {
                    underwaterPhysicsMovement.ResetSpeed();
                    modeFps = false;
                    rotationPlayer.canUse = true;
                    CameraPlayerManager.Instance.SetCamera3RdPerson();
                    AnimationPlayer.Instance.ResetAnimationAim();
                    pistol43.SetActive(false);
                }
            }

            if (modeFps)
            {
                HandleRotationPlayerAim();
            }
        }


        private void HandleRotationPlayerAim()
        {
            bodyPlayer.LookAt(target);
        }

        private Transform FindClosestTarget()
        {
            int count =
                Physics.OverlapSphereNonAlloc(playerCamera.transform.position, range, colliders, targetLayer);
            if (count == 0)
            {
                return null;
            }

            Transform closestTarget = null;
            float closestDistance = Mathf.Infinity;

            for (int i = 0; i < count; i++)
            {
                Collider collider = colliders[i];
                if (collider == null)
                {
                    continue;
                }

                GameObject candidate = collider.gameObject;
                Vector3 directionToTarget = (candidate.transform.position - playerCamera.transform.position).normalized;

                // Check if angle with forward is inside a valid range 
                float angleToTarget = Vector3.Angle(playerCamera.transform.forward, directionToTarget);
                // Example with aimAngle 45: a collider 5 m away at 50° off the camera forward is
                // skipped. One 12 m away at 30° is kept, and it wins unless something nearer also
                // passes the cone test.
                if (angleToTarget <= aimAngle)
                {
                    float distanceToTarget =
                        Vector3.Distance(playerCamera.transform.position, candidate.transform.position);

                    if (distanceToTarget < closestDistance)
                    {
                        closestDistance = distanceToTarget;
                        closestTarget = candidate.transform;
                    }
                }
            }

            return closestTarget;
        }

        void LeaveZone()
        {
        }

        void EnterZone()
        {
        }
    }
}
