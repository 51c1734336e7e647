/*
 * Four animation options valued 0 to 3; Play is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.AnimationBuild
{
    public enum OptionsAnimation
    {
        Play,
        Boolean,
        Integer,
        Floating,
    }
}
