/*
 * Byte enum: Normal is 0 and the default, Bezier is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.CurveMovement
{
    public enum TypeCurve : byte
    {
        Normal, Bezier
    }
}
