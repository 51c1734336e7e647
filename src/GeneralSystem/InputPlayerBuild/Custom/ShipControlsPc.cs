/*
 * Feeds ship movement from the legacy input axes. Awake publishes the first instance as Instance.
 * While subscribe is true, each frame sends the Horizontal and Vertical axis values to
 * OnMoveDirectionShip.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.InputSystem;

namespace RaldaLor.Scripts.GeneralSystem.InputPlayerBuild.Custom
{
    public class ShipControlsPc : MonoBehaviour
    {
        #region Variables

        public static ShipControlsPc Instance { get; set; }
        
        /// <summary>
        /// Update does nothing until this is true, so listeners are only called once it is set.
        /// </summary>
        public bool subscribe = false;
       
        public Action<bool> OnBootsAction;
        public Action<float,float> OnMoveDirectionShip;
        public Action<bool> OnSlowDownAction;

        #endregion Variables

        #region Unity Callbacks

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError($"The are Other instance, please fix it", gameObject);
            }
        }

        private void Update()
        {
            if(subscribe == false)
                return;

            // GetAxis gives smoothed values between -1 and 1 from the Input Manager axes, not from
            // the Input System actions.
            var valueX = Input.GetAxis("Horizontal");
            var valueY = Input.GetAxis("Vertical");
            
            // Invoked without a null check, so a handler must be attached to OnMoveDirectionShip
            // before subscribe turns true.
            OnMoveDirectionShip.Invoke(valueX,valueY);
        }

        #endregion Unity Callbacks

        #region Callbacks


        #endregion Callbacks
    }
}
