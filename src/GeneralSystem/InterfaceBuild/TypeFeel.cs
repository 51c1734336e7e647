namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    /// <summary>
    /// Byte enum: Lite 0, Minimal 1, Complete 2; Lite is the default.
    /// </summary>
    public enum TypeFeel: byte
    {
        Lite, Minimal, Complete
    }
}
