/*
 * Byte enum: Sum 0, Res 1, Mul 2, Div 3; Sum is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.RuleSystemBuild.TimerRules
{
    //TypeCountTimer
    public enum TypeCountTimer: byte
    {
        Sum, Res, Mul, Div
    }
}
