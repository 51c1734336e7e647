/*
 * Two destruction force kinds; StaticDestruction is 0 and so the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.DestructionBuild
{
    // ReSharper disable InconsistentNaming
    public enum DestructionForceType
    {
        StaticDestruction,
        ExplosionDestruction,
    }
}
