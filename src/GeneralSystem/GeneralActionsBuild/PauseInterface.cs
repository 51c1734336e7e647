/*
 * Each time the pause panel is enabled, it shows and stores the energy needed to restart the
 * selected level; during the tutorial it leaves both untouched. Restarting is passed to
 * InterfaceManagerBk with canAsk set.
 */
using RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild;
using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild
{
    public class PauseInterface : MonoBehaviour
    {
        [SerializeField] private GameObject requireMoreEnergy;
        [SerializeField] private GameObject restartButton;
        [SerializeField] private TextMeshProUGUI labelEnergyToRestart;

        private void OnEnable()
        {
            UpdateInformation();
        }

        private void OnDisable()
        {
            
        }

        private void UpdateInformation()
        {
            if (SceneActionsManager.Instance.useTutorial)
            {
                return;
            }
            // The restart cost is the level's energy cost divided by the configured divisor; for
            // example, a cost of 10 with a divisor of 2 shows 5.
            int energyToSpend = KingdomSelect.Instance.currenLevelSelected.configLevel.energyCost /
                                    GameConfiguration.CostEnergyToRestart;

                labelEnergyToRestart.text = $"{energyToSpend}";
                InterfaceManagerBk.Instance.quantityToRestart = energyToSpend;
        }

        public void RestartGame()
        {
            InterfaceManagerBk.Instance.RestartGame(canAsk: true);
        }
    }
}
