/*
 * Five popup directions valued 0 to 4; Top is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.PopupMessage
{
    // ReSharper disable InconsistentNaming
    public enum DirectionPopup
    {
        Top,Left,Right,Down,Center 
    }
}
