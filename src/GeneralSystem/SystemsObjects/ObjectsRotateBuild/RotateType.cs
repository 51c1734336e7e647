/*
 * Explicit byte values make Local, declared second, the 0 default.
 */
namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.ObjectsRotateBuild
{
    // ReSharper disable InconsistentNaming
    public enum RotateType : byte
    {
        Global = 1,
        Local = 0
    }
}
