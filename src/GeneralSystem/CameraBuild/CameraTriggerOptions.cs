// ReSharper disable InconsistentNaming
namespace RaldaLor.Scripts.GeneralSystem.CameraBuild
{
    public enum CameraTriggerOptions : byte
    {
        /// <summary>
        /// Explicit values keep Enter at 1 and Exit at 0 whatever the order.
        /// </summary>
        Enter = 1, Exit = 0
    }
}
