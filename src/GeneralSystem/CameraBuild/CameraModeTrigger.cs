// ReSharper disable InconsistentNaming

namespace RaldaLor.Scripts.GeneralSystem.CameraBuild
{
    public enum CameraModeTrigger : byte
    {
        /// <summary>
        /// Stored in a byte; ToParts is 0 and the default, Continue is 1.
        /// </summary>
        ToParts,Continue
    }
}
