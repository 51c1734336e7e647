/*
 * Player states stored in a byte, thirteen members valued 0 to 12 in order.
 */
namespace RaldaLor.Scripts.GeneralSystem.AnimationBuild
{
   public enum PlayerState : byte
   {
      Freeze,
      Unlimited,
      Walking,
      Running,
      Crouching,
      Air,
      Idle,
      Moving,
      Punch,
      Dashing,
      Shooting,
      Zipline,
      Pushing
   }
}
