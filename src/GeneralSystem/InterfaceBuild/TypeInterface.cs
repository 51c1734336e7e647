// ReSharper disable InconsistentNaming
namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public enum TypeInterface
    {
        /// <summary>
        /// Text is 0 and the default; Slide is 3.
        /// </summary>
        Text, Button, Label, Slide        
    }
}
