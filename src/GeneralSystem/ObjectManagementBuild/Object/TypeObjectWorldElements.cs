/*
 * Byte enum whose only member, KeysAccess, is 0 and the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object
{
    public enum TypeObjectWorldElements: byte
    {
        KeysAccess
    }
}
