/*
 * Holds game-wide tuning numbers. The const values are fixed at compile time and copied into
 * callers, while the static fields can be changed at runtime.
 */
namespace RaldaLor.Scripts.GeneralSystem
{
    public static class GameConfiguration
    {
        public static int EnergyOnStart = 100;
        public const float TimeToSpawnAssets = 10f;
        public const float TimeToDestroyAssets = 10f;
        public static float TimeToUnloadAssets = 20f;
        public const int MaxTurboBoots = 200;

        public static int CostEnergyToRestart = 3;

        public static int MaxSlowDown = 10;

        public const float ConsumeBoots = -5f;

        public static float ConsumeSlowDown = -0.5f;
    }
}
