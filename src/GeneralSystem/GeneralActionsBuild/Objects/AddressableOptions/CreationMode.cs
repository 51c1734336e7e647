/*
 * Three creation modes valued 0 to 2; AutomaticWithLoad is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    public enum CreationMode
    {
        AutomaticWithLoad,OnlyLoad,Manual
    }
}
