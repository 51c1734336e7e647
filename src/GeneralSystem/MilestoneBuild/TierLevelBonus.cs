/*
 * Float constants named after each of the twelve Tier members, running from 1.50 for Enthusiast to
 * 4.00 for PilotGod. Being const, each value is copied into calling code at compile time, so
 * callers in other assemblies see a change only after they are rebuilt.
 */
namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    // ReSharper disable InconsistentNaming
    public static class TierLevelBonus
    {
        public const float Enthusiast = 1.50f;
        public const float Rookie = 1.75f;
        public const float Iron = 2.00f;
        public const float Bronze = 2.25f;
        public const float Silver = 2.50f;
        public const float Gold = 2.75f;
        public const float Platinum = 2.75f;
        public const float Diamond = 3.00f;
        public const float Master = 3.25f;
        public const float GranMaster = 3.50f;
        public const float Predator = 3.75f;
        public const float PilotGod = 4.00f;
    }
}
