/*
 * ByTime 0, ByCountActive 1, ByEvent 2; ByTime is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Generator
{

    public enum TypeSpawnObjects
    {
        ByTime, ByCountActive, ByEvent
    }
}
