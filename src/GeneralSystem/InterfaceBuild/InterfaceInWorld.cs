/*
 * Gives the in-world interface control of the view: enabling it raises cameraUI's Cinemachine
 * priority to 20, and disabling it drops the priority to 0 so another camera can take over.
 */
using Unity.Cinemachine;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{

    public class InterfaceInWorld : MonoBehaviour
    {

        #region Serialiable

        public CinemachineVirtualCamera cameraUI;

        #endregion

        #region MyRegion

        /// <summary>
        /// Update stops running once the object is inactive, so the H key can only hide the
        /// interface, not bring it back.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.H))
            {
                gameObject.SetActive(false);
            }
        }

        private void OnEnable()
        {
            cameraUI.Priority = 20;
        }

        private void OnDisable()
        {
            cameraUI.Priority = 0;
        }

        #endregion


    }

}
