/*
 * Plays the Animator's "Start" state every time this object is enabled.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.AnimationBuild
{
    public class AnimationGeneric : MonoBehaviour
    {
        public Animator animator;
        
        private void OnEnable()
        {
            animator.Play("Start");
        }
    }
}
