namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.PopupMessage
{
    
    // ReSharper disable InconsistentNaming
    public enum TypePopupMessage
    {
        /// <summary>
        /// General categories
        /// </summary>
        Information, 
        /// <summary>
        /// Message categories; the list goes from general kinds to specific areas.
        /// </summary>
        Rewards, 
        Alerts, 
        Error, 
        Action,
        Mission,
        Suggestions,
        Progress,
        
        /// <summary>
        /// Distinct areas
        /// </summary>
        Advertising, 
        Notifications, 
        Resource, 
        NomPlayerMessage
    }
}
