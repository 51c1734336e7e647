/*
 * PC, Android and Both valued 0 to 2; PC is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.InputPlayerBuild
{
    public enum ControlMode
    {
        PC,
        Android,
        Both
    }
}
