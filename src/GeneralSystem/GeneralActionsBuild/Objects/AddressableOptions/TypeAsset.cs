/*
 * Five asset kinds valued 0 to 4; Mesh is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    public enum TypeAsset
    {
        Mesh,
        Effect,
        Sprite,
        Audio,
        Other
    }
}
