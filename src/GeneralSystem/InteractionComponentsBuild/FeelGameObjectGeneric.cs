/*
 * Single is 0 and the default; Multiple is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild
{
    public enum FeelGameObjectGeneric
    {
        Single, Multiple
    }
}
