/*
 * Byte enum; Collectable is 0 and the default, NoCollectable is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object
{
    public enum TypeModeObject:byte
    {
        Collectable, NoCollectable
    }
}
