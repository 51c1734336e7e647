// Stand-in for Unity's Time (engine core module): a simulated clock advanced only by EngineLoop.Step — scaled and
// unscaled time and frame deltas, timeScale, fixedDeltaTime, frameCount, realtimeSinceStartup.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        internal static double unscaledTimeD;
        internal static float deltaTimeRaw;
        internal static bool inFixedStep;

        public static float time => (float)timeD;

        public static float deltaTime => inFixedStep ? fixedDeltaTime : deltaTimeRaw;

        public static float unscaledTime => (float)unscaledTimeD;

        public static float unscaledDeltaTime { get; internal set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; internal set; }

        // The simulated clock: real time here is the unscaled time that the frame loop has run.
        public static float realtimeSinceStartup => (float)unscaledTimeD;

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds;
            deltaTimeRaw = seconds * timeScale;
            unscaledTimeD += seconds;
            timeD += deltaTimeRaw;
        }

        internal static void Reset()
        {
            timeD = 0;
            unscaledTimeD = 0;
            deltaTimeRaw = 0f;
            inFixedStep = false;
            unscaledDeltaTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
