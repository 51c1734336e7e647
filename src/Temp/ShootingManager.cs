/*
 * Fires projectiles from a factory at a fixed interval while the left mouse button is held, but
 * only when AutoAim holds a target. Each shot spawns an object, plays feedback and a camera shake,
 * and plays the shooting animation, which is set back to aiming 0.2 s later. Objects that the
 * factory reports as created are given a destination derived from the target and set moving.
 */
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace Temp
{
    public class ShootingManager : MonoBehaviour
    {
        public AnimationPlayer animationPlayer;

        public float cooldown = 0.35f;

        private bool alreadyActive;

        public AutoAim autoAim;

        public FactoryObjectsManage factoryObjectsManage;

        [SerializeField] private ObjectScriptableObject entityObjectCreate;

        public Transform positionToCreateShoot;

        public InteractionFeelLite feelShooting;

        private void OnEnable()
        {
            // The handler runs for every object this factory announces, not only the ones created
            // in Shooting.
            factoryObjectsManage.OnActionObjectCreated += OnObjectCreated;
        }

        private void OnDisable()
        {
            factoryObjectsManage.OnActionObjectCreated -= OnObjectCreated;
        }

        private void OnObjectCreated(GameObject obj)
        {
            if (autoAim.target == null)
                return;
            
            if (obj.TryGetComponent(out MoveObjectJob moveObjectScript))
            {
                moveObjectScript.toTarget = Helpers.GetExtendPlayerPosition(transform.position, autoAim.target.position);
                moveObjectScript.Activate();
            }
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (!alreadyActive)
                {
                    alreadyActive = true;
                    // The first shot fires at once, then again every cooldown seconds.
                    // alreadyActive keeps a second press from stacking another repeat.
                    InvokeRepeating(nameof(Shooting), 0f, cooldown);
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (alreadyActive)
                {
                    alreadyActive = false;
                    CancelInvoke(nameof(Shooting));
                    animationPlayer.SetAnimToAim();
                }
            }
        }

        void Shooting()
        {
            if (autoAim.target == null)
                return;

            factoryObjectsManage.Create(entityObjectCreate.idInInventory, factoryObjectsManage,
                positionToCreateShoot.position);
            feelShooting.ExecuteFeeling(true);

            CameraPlayerManager.Instance.SetFpsShakeShooting();


            animationPlayer.Shooting();

            // With the default cooldown of 0.35 s, the 0.2 s reset lands between two shots.
            Invoke(nameof(ResetAnimation), 0.2f);
        }

        void ResetAnimation()
        {
            animationPlayer.SetAnimToAim();
        }
    }
}
