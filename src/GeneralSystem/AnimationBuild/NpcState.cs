/*
 * NPC states stored in a byte, ten members valued 0 to 9 in declaration order.
 */
namespace RaldaLor.Scripts.GeneralSystem.AnimationBuild
{
    public enum NpcState : byte
    {
        Patrolling,
        Chasing,
        Shooting,
        Attacking,
        Idle,
        Running,
        Dead,
        Restore,
        ToRevive,
        LoseChasing
    }
}
