namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemGraphicsBuild
{
    public enum GraphicsTier
    {
        /// <summary>
        /// Graphics quality levels, lowest first.
        /// </summary>
        Low, Medium, High, Ultra
    }
}
