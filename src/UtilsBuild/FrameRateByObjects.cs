namespace RaldaLor.Scripts.UtilsBuild
{
    /// <summary>
    /// The shared rates read by objects that have no local rate of their own.
    /// </summary>
    public static class FrameRateByObjects
    {
        /// <summary>Seconds between updates (one of the FrameRateTarget values).</summary>
        public static float CurrentFrameRateByObjects = FrameRateTarget.UpdateFaster60FPS;

        /// <summary>Calls per run for the job managers; 1 runs on every call.</summary>
        public static int CurrentFrameRateByObjectsOptimize = 1;
    }
}
