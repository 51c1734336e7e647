/*
 * Byte enum choosing Individual (0) or Group (1); Individual is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactorySpecially
{
    public enum TypeFactoryComponent: byte
        {
            Individual, Group
        }
}
