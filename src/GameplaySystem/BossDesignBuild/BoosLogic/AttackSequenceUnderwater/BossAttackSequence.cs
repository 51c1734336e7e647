/*
 * Runs a timed list of steps. For each SequenceComponent not marked skip, a coroutine waits
 * timeExecute seconds, then turns on that step's enabledSequence feeling and turns off its
 * optional disableSequence. All coroutines start together, so each timeExecute is a delay from the
 * start, not from the previous step. Disabling turns every step's feelings off, skipped steps
 * included, and stops pending coroutines.
 */
using System.Collections;
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.AttackSequenceUnderwater
{
    public class BossAttackSequence : MonoBehaviour
    {
        [SerializeField] private bool autoEnable = true;
        [SerializeField] private SequenceComponent[] component;

        private void OnEnable()
        {
            if (autoEnable)
            {
                StartCinematic();
            }
        }

        /// <summary>
        /// Starts the sequence by hand when autoEnable is off. Calling it while a run is pending
        /// starts a second set of coroutines alongside the first.
        /// </summary>
        public void CustomEnable()
        {
            StartCinematic();
        }

        private void OnDisable()
        {
            foreach (SequenceComponent sequencer in component)
            {
                sequencer.step.enabledSequence.ExecuteFeeling(false);

                if (sequencer.step.disableSequence != null)
                {
                    sequencer.step.disableSequence.ExecuteFeeling(false);
                }
            }

            StopAllCoroutines();
        }

        /// <summary>
        /// Stops pending steps but, unlike OnDisable, leaves feelings that were already applied as
        /// they are.
        /// </summary>
        public void StopCinematic()
        {
            Debug.Log("Stop Cinematic");
            StopAllCoroutines();
        }

        private void StartCinematic()
        {
            foreach (SequenceComponent sequencer in component)
            {
                if(!sequencer.skip)
                    StartCoroutine(FillExecute(sequencer));
            }
        }

        private IEnumerator FillExecute(SequenceComponent sequencer)
        {
            yield return new WaitForSeconds(sequencer.timeExecute);
            
            sequencer.step.enabledSequence.ExecuteFeeling(true);
        
            if (sequencer.step.disableSequence != null)
            {
                sequencer.step.disableSequence.ExecuteFeeling(false);
            }
        }
    }
}
