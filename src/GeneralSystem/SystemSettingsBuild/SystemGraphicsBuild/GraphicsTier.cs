namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemGraphicsBuild
{
    public enum GraphicsTier
    {
        /// <summary>
        /// Graphics quality levels, lowest first. The order matters: enum values 0 to 3 match the
        /// stored quality index and the arrays in GraphicsComponent.
        /// </summary>
        Low, Medium, High, Ultra
    }
}
