/*
 * Scrolls a credits RectTransform upward in unscaled time. On enable it returns to the origin and
 * starts after timeDelay real seconds. On reaching endPositionY it waits 10 real seconds and
 * restarts from resetPositionY.
 */
using System;
using System.Collections;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.CreditsBuild
{
    public class CreditsScroll : MonoBehaviour
    {
        public RectTransform creditsText;
        public float timeDelay = 2f;
        public float scrollSpeed = 20f;
        readonly float endPositionY = 2800f;
        /// <summary>
        /// Never assigned, so it stays 0 and a reset restarts the scroll from height 0 while
        /// keeping x.
        /// </summary>
        readonly float resetPositionY;
        bool runCredits;

        void Update()
        {
            if (!runCredits) return;

            // At the default 20 units per second, climbing from 0 to 2800 takes 140 real seconds.
            creditsText.anchoredPosition += new Vector2(0, scrollSpeed * Time.unscaledDeltaTime);

            if (!(creditsText.anchoredPosition.y >= endPositionY)) return;
            StartCoroutine(InvokeRealtime(ResetCredits, 10f));
            // Cleared in the same frame, so only one reset gets scheduled.
            runCredits = false;
        }

        void OnEnable()
        {
            creditsText.anchoredPosition = new Vector2(0, 0);
            StartCoroutine(InvokeRealtime(Execute, timeDelay));
        }

        void OnDisable()
        {
            runCredits = false;
        }

        void Execute()
        {
            runCredits = true;
        }

        /// <summary>
        /// Waits in unscaled time like the scroll, so the credits also start and reset while
        /// timeScale is 0.
        /// </summary>
        IEnumerator InvokeRealtime(Action action, float time)
        {
            yield return new WaitForSecondsRealtime(time);
            action();
        }

        void ResetCredits()
        {
            creditsText.anchoredPosition = new Vector2(creditsText.anchoredPosition.x, resetPositionY);
            runCredits = true;
        }
    }
}
