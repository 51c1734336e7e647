/*
 * Flips the Animator's "open" bool on each enable and each disable and keeps the last value in
 * state, so the first enable sets it true and the next disable sets it false.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class InterfaceAnimation : MonoBehaviour
    {
        public Animator gameObjectAnimate;
        
        private bool state;
        private static readonly int Open = Animator.StringToHash("open");

        private void OnEnable()
        {
            InvokeAnimation();
        }

        private void OnDisable()
        {
            InvokeAnimation();
        }
        
        private void InvokeAnimation()
        {
            gameObjectAnimate.SetBool(Open, !state);
            state = !state;
        }
    }
}
