/*
 * Byte enum: Normal is 0 and the default, then Return, Restore, ExitFromScene.
 */
namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement
{
    public enum TypeModeJob : byte
    {
        Normal, Return, Restore, ExitFromScene
    }
}
