/*
 * Byte enum with explicit values, so an unset field holds 0 and reads NoUse.
 */
namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric
{
    public enum StateObject : byte
    {
        Use = 1, NoUse = 0
    }
}
