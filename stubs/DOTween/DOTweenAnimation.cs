// Stand-in for DOTween's DOTweenAnimation component (DG.Tweening): a MonoBehaviour whose fields describe one tween
// of its own Transform (move, local move, rotate, local rotate or scale to endValueV3); it creates the tween in
// Start (playing if autoPlay) and DOPlay/DOPause resume and pause it.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public Vector3 endValueV3;
        public bool isRelative;
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public bool autoPlay = true;
        public bool autoKill = true;

        [System.NonSerialized] private Tween _tween;

        private void Start()
        {
            if (_tween != null) return;
            CreateTween();
            if (_tween != null && !autoPlay) _tween.Pause();
        }

        public void DOPlay()
        {
            if (_tween == null) CreateTween();
            _tween?.Play();
        }

        public void DOPause()
        {
            _tween?.Pause();
        }

        private void CreateTween()
        {
            Transform t = transform;
            Tweener tween;
            switch (animationType)
            {
                case DOTweenAnimationType.Move:
                    tween = Vector(() => t.position, v => t.position = v);
                    break;
                case DOTweenAnimationType.LocalMove:
                    tween = Vector(() => t.localPosition, v => t.localPosition = v);
                    break;
                case DOTweenAnimationType.Rotate:
                    tween = Vector(() => t.eulerAngles, v => t.eulerAngles = v);
                    break;
                case DOTweenAnimationType.LocalRotate:
                    tween = Vector(() => t.localEulerAngles, v => t.localEulerAngles = v);
                    break;
                case DOTweenAnimationType.Scale:
                    tween = Vector(() => t.localScale, v => t.localScale = v);
                    break;
                default:
                    return;
            }
            tween.target = t;
            tween.delay = delay;
            tween.easeType = easeType;
            tween.loops = loops;
            tween.loopType = loopType;
            tween.autoKill = autoKill;
            _tween = tween;
        }

        // isRelative: endValueV3 is an offset from the value the transform has now.
        private Tweener Vector(DOGetter<Vector3> getter, DOSetter<Vector3> setter)
        {
            Vector3 end = isRelative ? getter() + endValueV3 : endValueV3;
            return new ValueTweener<Vector3>(getter, setter, end, duration, ShortcutExtensions.Lerp);
        }
    }
}
