/*
 * Three collectable kinds in a byte; EnergeticPlasma is 0 and the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object
{
    // ReSharper disable InconsistentNaming
    public enum TypeObjectCollectable: byte
    {
        EnergeticPlasma, PlatinumParts,ElementalComponents
    }
}
