/*
 * Pauses a DOTween animation while its mesh renderer is off screen and plays it again once the
 * renderer is visible. Visibility is checked every two seconds rather than every frame, and two
 * flags make sure each change calls DOPause or DOPlay once instead of on every check.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem
{
    public class EnableDot : MonoBehaviour
    {
        [SerializeField] private DOTweenAnimation _animation;
        [SerializeField] private MeshRenderer meshRenderer;
        private bool alreadyPause;
        private bool alreadyPlay;


        private void Awake()
        {
            // Falls back to the renderer on the same GameObject when none is assigned in the
            // Inspector.
            if (meshRenderer == null)
            {
                meshRenderer = GetComponent<MeshRenderer>();
            }
        }

        private void OnEnable()
        {
            // The first check runs at once and then repeats every 2 seconds.
            InvokeRepeating(nameof(CustomUpdate), 0.0f, 2f);

        }

        private void CustomUpdate()
        {
            // isVisible is true while any camera renders the mesh, and in the editor that includes
            // the Scene view.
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
                    _animation.DOPause();
                    alreadyPause = true;
                    // Clearing the play flag lets the next visible check call DOPlay again.
                    alreadyPlay = false;
                }
                
                return;
            }

            if (!alreadyPlay)
            {
                _animation.DOPlay();
                alreadyPlay = true;
                // Clearing the pause flag lets the next hidden check pause the animation again.
                alreadyPause = false;
            }
        }
    }
}
