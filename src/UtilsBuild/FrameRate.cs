/*
 * Declares eight frame-rate options valued 0 to 7 and, in the same order, float constants giving
 * the seconds per frame for each named rate; for example, 60 FPS gives 1/60 ≈ 0.0166 s.
 */
namespace RaldaLor.Scripts.UtilsBuild
{
    public enum FrameRateOptions
    {
        UpdateFrameUnlimited=0,
        UpdateFrame120FPS =1,
        UpdateFrameRate60=2,
        UpdateFrameRate30 = 3,
        UpdateFrameRate15 = 4,
        UpdateFrameRate7 = 5,
        UpdateFrameRate2 = 6,
        UpdateFrameRate1= 7
    }

    public static class FrameRateTarget
    {
        public const float UpdateFrameUnlimited = 0.001f; //Unlimited
        public const float UpdateFaster120FPS = 0.008f;
        public const float UpdateFaster60FPS = 0.0166f;
        public const float UpdateFaster30FPS = 0.0333f;
        public const float UpdateFaster15FPS = 0.0666f;
        public const float UpdateFaster7FPS = 0.142f;
        public const float UpdateFaster2FPS = 0.5f;
        public const float UpdateFaster1FPS = 1f;


        /// <summary>
        /// Neither const nor readonly, so any code may set it, and it reads 0 until something does.
        /// </summary>
        public static float CurrentFrameRate;
    }
}
