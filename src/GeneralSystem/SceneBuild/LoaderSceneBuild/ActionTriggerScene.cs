/*
 * Load 0, Active 1, UnloadAndDeactivate 2; Load is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.SceneBuild.LoaderSceneBuild
{
    // ReSharper disable InconsistentNaming
    public enum ActionTriggerScene
    {
        Load, Active, UnloadAndDeactivate
    }
    
    
}
