/*
 * ByChar is 0 and the default; ByTime is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.SuggestBuild.DialogBuild
{
    // ReSharper disable InconsistentNaming
    public enum TypeMode
    {
        ByChar, ByTime
    }
}
