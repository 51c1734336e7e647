/*
 * Three destroy modes; AutomaticWithUnload is 0 and the default, Manual is 2.
 */
namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    public enum DestroyMode
    {
        AutomaticWithUnload, Automatic, Manual
    }
}
