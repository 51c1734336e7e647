// ReSharper disable InconsistentNaming
namespace RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.DestructionBuild
{
    public enum DestructionModeInitial
    {
        /// <summary>
        /// Break is 0, so an unassigned field reads Break; NoBreak is 1.
        /// </summary>
        Break, NoBreak
    }
}
