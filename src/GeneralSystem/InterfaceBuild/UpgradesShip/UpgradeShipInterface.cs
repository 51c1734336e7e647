/*
 * Holds a single global UpgradeShipInterface and the feedback played when a part upgrade succeeds.
 */
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild.PopupMessage;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.UpgradesShip
{
    public class UpgradeShipInterface : MonoBehaviour
    {
        [SerializeField] private InteractionFeelLite feelOnUpgradePartSuccess;

        public static UpgradeShipInterface Instance { get; set; }

        private void Awake()
        {
            // The first instance to wake becomes Instance; later ones log an error and leave it
            // unchanged.
            if (Instance == null)
            {
                Instance = this;
                return;
            }

            GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }
    }
}
