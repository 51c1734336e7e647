/*
 * Values start at 1; an unassigned field holds 0, which no member names.
 */
namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement
{
    public enum StateObjectMove : byte
    {
        InMovement = 1, Waiting = 2, Return = 3
    }
}
