/*
 * OneShot is 0 and the default; Continue is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild
{
    public enum TypeGenericAudio
    {
        OneShot,
        Continue,
    }
}
