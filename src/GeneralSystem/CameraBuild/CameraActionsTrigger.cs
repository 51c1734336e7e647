/*
 * Raises OnTriggerCamera when a collider whose tag is in entitiesToValidate touches this trigger.
 * In Continue mode it reports both entry and exit, updating isInTrigger first, and alreadyTake
 * ignores further entries until an exit. In other modes each matching entry is reported and exits
 * are ignored.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.CameraBuild
{
    public class CameraActionsTrigger : MonoBehaviour
    {
        public event System.Action<CameraActionsTrigger> OnTriggerCamera;
        [SerializeField, TagSelector] private string[] entitiesToValidate;
        public CameraTriggerOptions cameraTriggerOptions;
        public CameraModeTrigger cameraModeTrigger;
        public bool isInTrigger;
        private bool alreadyTake;
        private void OnTriggerEnter(Collider other)
        {
            // alreadyTake is set only in Continue mode, so this guard never blocks the other
            // modes.
            if (alreadyTake)
            {
                return;
            }
            if (cameraModeTrigger == CameraModeTrigger.Continue)
            {
                if (Helpers.VerifiedString(entitiesToValidate, other.tag))
                {
                    isInTrigger = true;
                    alreadyTake = true;
                    OnTriggerCamera?.Invoke(this);
                }
            }
            else
            {
                if (Helpers.VerifiedString(entitiesToValidate, other.tag))
                {
                    OnTriggerCamera?.Invoke(this);
                }
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (cameraModeTrigger == CameraModeTrigger.Continue)
            {
                if (Helpers.VerifiedString(entitiesToValidate, other.tag))
                {
                    // Exit resets both flags before invoking, so listeners read isInTrigger as
                    // false.
                    isInTrigger = false;
                    alreadyTake = false;
                    OnTriggerCamera?.Invoke(this);
                }
            }
        }
    }
}
