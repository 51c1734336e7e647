/*
 * Pauses or plays a whole set of DOTween animations together, driven by whether one mesh renderer
 * is visible. Visibility is polled every two seconds. A single pair of flags covers the entire
 * set, so each change of visibility pauses or plays all entries once rather than on every poll.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem
{
    public class EnableDots : MonoBehaviour
    {
        /// <summary>
        /// All entries share the same play and pause state; with an empty array the loops do
        /// nothing, but the flags still switch.
        /// </summary>
        [SerializeField] private DOTweenAnimation[] animation;
        [SerializeField] private MeshRenderer meshRenderer;
        private bool alreadyPause;
        private bool alreadyPlay;


        private void Awake()
        {
            if (meshRenderer == null)
            {
                meshRenderer = GetComponent<MeshRenderer>();
            }
        }

        private void OnEnable()
        {
            // The first visibility check runs at once and then repeats every 2 seconds.
            InvokeRepeating(nameof(CustomUpdate), 0.0f, 2f);

        }

        private void CustomUpdate()
        {
            if (meshRenderer.isVisible == false)
            {
                CallState(false);
                return;
            }

            CallState(true);
        }

        private void CallState(bool state)
        {
            if (!state)
            {
                if (!alreadyPause)
                {
                    // Pauses every animation in the set, once for each change from visible to
                    // hidden.
                    foreach (DOTweenAnimation animationView in animation)
                    {
                        animationView.DOPause();
                    }
                    
                    alreadyPause = true;
                    alreadyPlay = false;
                }
                
                return;
            }

            if (!alreadyPlay)
            {
                // Resumes every animation in the set, once for each change from hidden to visible.
                foreach (DOTweenAnimation animationView in animation)
                {
                    animationView.DOPlay();
                }
                
                alreadyPlay = true;
                alreadyPause = false;
            }
        }
    }
}
