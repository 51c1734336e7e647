/*
 * Byte enum of three collision outcomes valued 0 to 2; WithCollision is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.DestructionBuild
{
    public enum DestructionAfterCollision : byte
    {WithCollision, WithoutCollision, DisableObject }
}
