/*
 * Bridge is 0 and the default; Container is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow
{
    public enum ContainerTypeData
    {
        Bridge, Container
    }

}
