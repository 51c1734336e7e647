using UnityEngine;

namespace Temp
{
    /// <summary>
    /// Drives the player's Animator for aiming and shooting: AutoAim enters and leaves the aim
    /// pose, ShootingManager plays a shot and returns to aim.
    /// </summary>
    public class AnimationPlayer : MonoBehaviour
    {
        public static AnimationPlayer Instance;

        [SerializeField] private Animator animator;

        private static readonly int Aim = Animator.StringToHash("aim");
        private static readonly int Shoot = Animator.StringToHash("shoot");

        private void Awake()
        {
            Instance = this;
        }

        public void SetAnimToAim()
        {
            animator.SetBool(Aim, true);
            animator.SetBool(Shoot, false);
        }

        public void ResetAnimationAim()
        {
            animator.SetBool(Aim, false);
            animator.SetBool(Shoot, false);
        }

        public void Shooting()
        {
            animator.SetBool(Shoot, true);
        }
    }
}
