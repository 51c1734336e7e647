/*
 * Plays DOTween animations while a TagDetector-tagged collider is inside this trigger and pauses
 * them when it leaves. It uses either one DOTweenAnimation on the same object or the set in
 * animationMultiple.
 */
using RaldaLor.Scripts.UtilsBuild;
using DG.Tweening;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.DotManagerBuild
{
    public class VisibleDot : MonoBehaviour
    {
        const string TagDetector = "TagDetector";
        public bool isMultiple;
        [ConditionalProperty("isMultiple")] public DOTweenAnimation[] animationMultiple;
        DOTweenAnimation animation;

        void Awake()
        {
            // Only single mode needs this lookup; multiple mode uses the array set in the
            // inspector.
            if (!isMultiple)
                animation = GetComponent<DOTweenAnimation>();
        }

        void OnTriggerEnter(Collider other)
        {
            if (!other.gameObject.CompareTag(TagDetector)) return;
            if (isMultiple)
                foreach (var t in animationMultiple)
                    t.DOPlay();
            else
                animation.DOPlay();
        }

        void OnTriggerExit(Collider other)
        {
            if (!other.gameObject.CompareTag(TagDetector)) return;
            // Pausing rather than rewinding lets the next entry resume where it stopped.
            if (isMultiple)
                foreach (var t in animationMultiple)
                    t.DOPause();
            else
                animation.DOPause();
        }
    }
}
