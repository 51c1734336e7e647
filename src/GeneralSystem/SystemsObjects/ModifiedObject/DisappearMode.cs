/*
 * ByTime is 0 and the default; ByInteraction is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.ModifiedObject
{
    public enum DisappearMode
    {
        ByTime, ByInteraction
    }
}
