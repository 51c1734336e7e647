namespace RaldaLor.Scripts.GeneralSystem.VFXBuild
{
    // ReSharper disable InconsistentNaming
    public enum ModeEffect
    {
        /// <summary>
        /// Effect stays where it spawns or follows its target.
        /// </summary>
        InSite, Follow
    }
}
