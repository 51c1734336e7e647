/*
 * AllGame, OneScene and Variant valued 0 to 2; the trailing comma adds no member.
 */
namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    public enum LifeCycleToUnload
    {AllGame,OneScene,Variant,}
}
