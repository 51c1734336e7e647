/*
 * A finish trigger: when a collider with one of the listed tags enters, it shows the finishing
 * interface and moves that object to toPosition over four seconds. It then completes the level.
 */
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.UtilsBuild;
using DG.Tweening;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    public class MilestoneStatus : MonoBehaviour
    {
        [TagSelector]
        [SerializeField]
        private string[] tagPlayer;

        [SerializeField]
        private Transform toPosition;
        private void OnTriggerEnter(Collider other)
        {
            if (Helpers.VerifiedString(tagPlayer, other.tag))
            {
                InterfaceManagerBk.Instance.FinishPartyInterface(true, false);
                other.transform.DOMove(toPosition.position, 4f);
                // The delay matches the tween's four seconds, so completion runs as the move ends.
                Invoke(nameof(CompleteSequence), 4f);
            }
        }

        private void CompleteSequence()
        {
            GameManagerShip.Instance.CompleteLevelGame();
            InterfaceManagerBk.Instance.FinishPartyInterface(false, true);
        }
    }
}
