/*
 * Hides the image and shrinks it to a quarter of its size, waits delay seconds, then loops a pulse
 * forever in which it grows back to full size while fading in and out.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts
{
    public class IndicatorAnimation : MonoBehaviour {
        public RectTransform rect;

        [Space]
        public float duration;
        public float delay;

        Image img;
        Vector2 origSize;

        void Start()
        {
            img = rect.GetComponent<Image>();
            img.DOFade(0, 0);
            origSize = rect.sizeDelta;
            rect.sizeDelta = origSize / 4;

            StartCoroutine(Delay());
        }

        IEnumerator Delay()
        {
            yield return new WaitForSeconds(delay);
            Animate();
        }

        public void Animate()
        {
            Sequence sequence = DOTween.Sequence();
            // With a duration of 1.2, the growth spans 0–1.2, the fade-in 0–0.4 and the fade-out
            // 0.8–1.1; each loop restarts from the quarter size.
            sequence.Append(rect.DOSizeDelta(origSize, duration).SetEase(Ease.OutCirc));
            sequence.Join(img.DOFade(1, duration / 3));
            sequence.Join(img.DOFade(0, duration / 4).SetDelay(duration / 1.5f));
            sequence.SetLoops(-1);
        }
    }
}
