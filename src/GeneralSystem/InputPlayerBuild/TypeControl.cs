/*
 * None is 0, so an unset control type reads as None.
 */
namespace RaldaLor.Scripts.GeneralSystem.InputPlayerBuild
{
    public enum TypeControl
    {
        None,
        Mobile,
        PC,
    }
}
