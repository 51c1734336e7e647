/*
 * While enabled, each of its two events is wired to raise the other: InputAction runs CallInput,
 * which raises OutputAction, and OutputAction runs CallOutput, which raises InputAction.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ActivatorBuild
{
    public class GenericActivator : MonoBehaviour
    {
        private void OnEnable()
        {
            InputAction += CallInput;
            OutputAction += CallOutput;
        }

        /// <summary>
        /// Removes the same handlers that OnEnable added.
        /// </summary>
        private void OnDisable()
        {
            InputAction -= CallInput;
            OutputAction -= CallOutput;
        }


        public event Action InputAction;
        public event Action OutputAction;

        private void CallOutput()
        {
            InputAction?.Invoke();
        }

        private void CallInput()
        {
            OutputAction?.Invoke();
        }
    }
}
