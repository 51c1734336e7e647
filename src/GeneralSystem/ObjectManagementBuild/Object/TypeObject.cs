/*
 * Byte enum of six object kinds; None is 0 and the unset default.
 */
namespace RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object
{
    public enum TypeObject: byte
    {
        None, Item, Collectable, WorldElement,Damage,Achievement
    }
}
