/*
 * On enable, schedules every move in bossPatrollingMoves at once. Each move waits its own
 * timeExecute, measured from enable rather than from the previous move's end, before tweening
 * bossTransform to its point with DOTween.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic
{
    public class BossPatrolling : MonoBehaviour
    {
        public Transform bossTransform;
        public BossPatrollingMove[] bossPatrollingMoves;

        private void OnEnable()
        {
            StartCinematic();
        }

        private void StartCinematic()
        {
            foreach (BossPatrollingMove sequencer in bossPatrollingMoves)
            {
                StartCoroutine(FillExecute(sequencer));
            }
        }

        private IEnumerator FillExecute(BossPatrollingMove sequencer)
        {
            yield return new WaitForSeconds(sequencer.timeExecute);

            MoveBoss(sequencer.transformPosition.position, sequencer.duration, sequencer.typeEase);
        }

        /// <summary>
        /// Overlapping moves each start their own DOMove on the same transform; no earlier tween is
        /// killed here.
        /// </summary>
        private void MoveBoss(Vector3 targetPosition, float duration, Ease ease)
        {
            bossTransform.DOMove(targetPosition, duration)
                .SetEase(ease);
        }
    }

    /// <summary>
    /// One scheduled move. Its target position is read only when the move starts, after the delay.
    /// </summary>
    [Serializable]
    public class BossPatrollingMove
    {
        public Transform transformPosition;
        public float duration;
        public Ease typeEase;
        public float timeExecute;
    }
}
