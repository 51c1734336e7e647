/*
 * Five data kinds valued 0 to 4; Integer is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow
{
    //data type
    public enum DataItemType
    {
        Integer, Floating, String, Vector, Protocoin
    }
}
