/*
 * Names three boss phases, valued 0 to 2 in declaration order.
 */
namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic
{
    public enum BossState
    {
        Phase1,
        Phase2,
        Phase3,
    }
}
