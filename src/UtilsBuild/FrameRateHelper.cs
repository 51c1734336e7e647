using System;
using UnityEngine;

namespace RaldaLor.Scripts.UtilsBuild
{
    /// <summary>
    /// Turns a FrameRateOptions choice into a call rate: the number of Update calls, at a 120 FPS
    /// base, between two runs (1 runs every call, 2 gives 60 runs a second, 120 gives one).
    /// </summary>
    public static class FrameRateHelper
    {
        private const float BaseFrameRate = 120f;

        public static int FrameRateAdministration(FrameRateOptions options)
        {
            float seconds = options switch
            {
                FrameRateOptions.UpdateFrameUnlimited => FrameRateTarget.UpdateFrameUnlimited,
                FrameRateOptions.UpdateFrame120FPS => FrameRateTarget.UpdateFaster120FPS,
                FrameRateOptions.UpdateFrameRate60 => FrameRateTarget.UpdateFaster60FPS,
                FrameRateOptions.UpdateFrameRate30 => FrameRateTarget.UpdateFaster30FPS,
                FrameRateOptions.UpdateFrameRate15 => FrameRateTarget.UpdateFaster15FPS,
                FrameRateOptions.UpdateFrameRate7 => FrameRateTarget.UpdateFaster7FPS,
                FrameRateOptions.UpdateFrameRate2 => FrameRateTarget.UpdateFaster2FPS,
                FrameRateOptions.UpdateFrameRate1 => FrameRateTarget.UpdateFaster1FPS,
                _ => throw new ArgumentOutOfRangeException(nameof(options), options, null)
            };
            return Mathf.Max(1, Mathf.RoundToInt(seconds * BaseFrameRate));
        }

        /// <summary>The call counter restarts after one full cycle of the rate.</summary>
        public static int MaxCounter(int rate)
        {
            return rate;
        }

        /// <summary>True on the calls that fall on the rate: every rate-th call, starting with call 0.</summary>
        public static bool CalculateFrameRate(int callCount, int rate)
        {
            return callCount % rate == 0;
        }
    }
}
