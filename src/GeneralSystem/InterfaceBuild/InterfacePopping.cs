/*
 * Animates a pooled popup label: each frame it rises and turns toward the camera. When disabled,
 * it returns to the local position it had on enable, so the next reuse starts at the same spot.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.CameraBuild;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class InterfacePopping : MonoBehaviour
    {
        public TextMeshProUGUI uiText;
        public Transform transformObject;
        [Range(0.1f, 5f)] public float speedMoveToUp;

        private Vector3 originalPosition;

        private void Update()
        {
            // The rise is frame-rate independent: with speedMoveToUp at 2 and 0.5 s elapsed, the
            // object moves up 1 unit.
            transformObject.position += new Vector3(0, speedMoveToUp, 0) * Time.deltaTime;

            Vector3 virtualCamera = CameraActionsController.Instance.cameraObject.position;
            transformObject.LookAt(new Vector3(virtualCamera.x, virtualCamera.y, virtualCamera.z));
        }

        private void OnEnable()
        {
            // Captured on every enable so that OnDisable can undo the accumulated rise.
            originalPosition = transformObject.localPosition;
        }

        private void OnDisable()
        {
            transformObject.localPosition = originalPosition;
        }
        
        
        public void SetText(int value, Color color)
        {
            uiText.color = color;
            uiText.text = value.ToString();
        }
    }
}
