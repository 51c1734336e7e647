/*
 * Serializable per-level flags saying whether each of five features may be used.
 */
namespace RaldaLor.Scripts.GeneralSystem.RuleSystemBuild
{
    [System.Serializable]
    public class RuleLevel
    {
        public bool canUseTurbo;
        public bool canUseSlowDown;
        public bool canUseHyperDash;
        public bool canUseGas;
        public bool canUseOxygen;
    }
}
