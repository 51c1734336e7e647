/*
 * Values start at 1, so an unassigned field holds 0, which names no member.
 */
namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement
{
    public enum DirectionMove : byte
    {
        Forward = 1, Backward = 2
    }
}
