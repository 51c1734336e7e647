namespace RaldaLor.Scripts.GeneralSystem.ObjectsRotateBuild
{
    //Mode object rotate
    public enum ModeRotate
    {
        /// <summary>
        /// Rotate one object or a group.
        /// </summary>
        Single, Group
    }
}
