// ReSharper disable InconsistentNaming
namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    public enum Tier 
    {
        /// <summary>
        /// Explicit values rise with rank from Enthusiast at 0, so comparing tiers by number
        /// follows this order.
        /// </summary>
        Enthusiast = 0, Rookie = 1, Iron = 2, Bronze = 3, Silver = 4, Gold = 5, Platinum = 6,
        Diamond = 7,  Master = 8,  GranMaster = 9, Predator = 10, PilotGod = 12
 
    }
}
