/*
 * Two enums, StateBuy and StateItem, each with its first member at 0 as the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild
{
    // ReSharper disable All
    public enum StateBuy
    {
        Enable, Disable
    }
    
    public enum StateItem
    {
        Available, NotAvailable
    }
}
