/*
 * Shows which abilities and resources the rules of the level selected in KingdomSelect allow. Each
 * of five rules (turbo, slow down, hyper dash, gas and oxygen) has an allowed and a not-allowed
 * indicator. On enable all ten indicators are turned off, then one of each pair is turned on from
 * the level's RuleLevel. Disabling turns all ten off again.
 */
using RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.RuleSystemBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.StartScreenGameplay
{
    public class InterfaceStartScreenManager : MonoBehaviour
    {
        public InteractionFeelComponent canUseTurbo, noCanUseTurbo;
        public InteractionFeelComponent canUseSlowDown, noCanUseSlowDown;
        public InteractionFeelComponent canUseHyperDash, noCanUseHyperDash;
        public InteractionFeelComponent canUseGas, noCanUseGas;
        public InteractionFeelComponent canUseOxygen, noCanUseOxygen;

        private void OnEnable()
        {
            // Clearing first matters because Execute only enables; without it, indicators left
            // from a previously viewed level would stay on beside the new ones.
            DisableElements();
            Execute();
        }

        private void OnDisable()
        {
            DisableElements();
        }

        private void DisableElements()
        {
            canUseTurbo.DisableAction();
            canUseSlowDown.DisableAction();
            canUseHyperDash.DisableAction();
            canUseGas.DisableAction();
            canUseOxygen.DisableAction();

            noCanUseTurbo.DisableAction();
            noCanUseSlowDown.DisableAction();
            noCanUseHyperDash.DisableAction();
            noCanUseGas.DisableAction();
            noCanUseOxygen.DisableAction();
        }

        private void Execute()
        {
            // Rules are read at enable time, so a level must already be selected in KingdomSelect
            // before this object is enabled.
            RuleLevel ruleLevel = KingdomSelect.Instance.currenLevelSelected.configLevel.RuleLevel;

            if (ruleLevel.canUseTurbo)
                canUseTurbo.EnableAction();
            else
                noCanUseTurbo.EnableAction();


            if (ruleLevel.canUseSlowDown)
                canUseSlowDown.EnableAction();
            else
                noCanUseSlowDown.EnableAction();


            if (ruleLevel.canUseHyperDash)
                canUseHyperDash.EnableAction();
            else
                noCanUseHyperDash.EnableAction();


            if (ruleLevel.canUseGas)
                canUseGas.EnableAction();
            else
                noCanUseGas.EnableAction();


            if (ruleLevel.canUseOxygen)
                canUseOxygen.EnableAction();
            else
                noCanUseOxygen.EnableAction();
        }
    }
}
