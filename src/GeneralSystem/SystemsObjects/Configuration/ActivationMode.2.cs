namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.Configuration
{
    // ReSharper disable InconsistentNaming
    /// <summary>
    /// Activations Mode Option: this mode is for to check options of configuration to script Activation Mode
    /// </summary>
    public enum ActivationModeOption
    {
        /// <summary>
        /// What decides whether an object is active.
        /// </summary>
        ByMeshRenderer, ByTriggerArea,
        ByMixerMode , Disable
    }
    
    //FrameRate mode option
    public enum FrameRateOptions
    {
        /// <summary>
        /// Numbers are indexes into rates, not rates; 0 is unlimited and 7 is one frame a second.
        /// </summary>
        UpdateFrameUnlimited=0,
        UpdateFrame120FPS =1,
        UpdateFrameRate60=2,
        UpdateFrameRate30 = 3,
        UpdateFrameRate15 = 4,
        UpdateFrameRate7 = 5,
        UpdateFrameRate2 = 6,
        UpdateFrameRate1= 7
    }
    
    /// <summary>
    /// Seconds between updates for each rate, one divided by the frame rate; for example 1/30 gives
    /// 0.0333.
    /// </summary>
    public static class FrameRateTarget
    {
        /// <summary>
        /// A tiny interval stands in for no limit so the division and wait still work.
        /// </summary>
        public const float UpdateFrameUnlimited = 0.001f; //Unlimited
        public const float UpdateFaster60FPS = 0.0166f;
        public const float UpdateFaster30FPS = 0.0333f;
        public const float UpdateFaster15FPS = 0.0666f;
        public const float UpdateFaster7FPS = 0.142f;
        public const float UpdateFaster1FPS = 1f;
        
        /// <summary>
        /// Shared by every user of this class; one write changes it for all.
        /// </summary>
        public static float CurrentFrameRate;

    }
}
