// ReSharper disable InconsistentNaming
namespace RaldaLor.Scripts.GeneralSystem.SceneBuild.LoaderSceneBuild
{
    public enum MoveActiveScene
    {
        /// <summary>
        /// Trigger is 0 and so the default; Enabled is 1.
        /// </summary>
        Trigger,
        Enabled, 
    }
}
