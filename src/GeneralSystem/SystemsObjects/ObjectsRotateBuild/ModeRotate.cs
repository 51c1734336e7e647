namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.ObjectsRotateBuild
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
