/*
 * On each enable, takes the milestone data of the level selected in KingdomSelect and passes its
 * levelInfo text to the gameplay interface. With no data it logs a warning and leaves the
 * interface unchanged.
 */
using RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;


namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    public class LevelMilestoneInterface : MonoBehaviour
    {
        void OnEnable()
        {
            MilestoneStatusSo data = KingdomSelect.Instance.currenLevelSelected.configLevel;
            if (data == null)
            {
                GameLog.LogWarning("Bad way, please fit it", gameObject);
                return;
            }

            InterfaceManagerBk.Instance.SetTextMilestoneOnUiGameplay(data.levelInfo);
        }
    }
}
