/*
 * Plays a timed list of sequence steps whenever this object is enabled. Each step that is not
 * skipped waits its own timeExecute, then turns its enabled sequence's feel on and its optional
 * disable sequence's feel off. Disabling turns every step's feels off, skipped steps included, and
 * cancels pending waits.
 */
using System.Collections;
using RaldaLor.Scripts.GameplaySystem.BossDesignBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.CinematicBuild
{
    public class SequenceCinematicManager : MonoBehaviour
    {
        public SequenceComponent[] component;
        
        private void OnEnable()
        {
            StartCinematic();
        }

        private void OnDisable()
        {
            foreach (var sequencer in component)
            {
                sequencer.step.enabledSequence.ExecuteFeeling(false);

                if (sequencer.step.disableSequence != null)
                {
                    sequencer.step.disableSequence.ExecuteFeeling(false);
                }
            }
            StopAllCoroutines();
        }

        private void StartCinematic()
        {
            foreach (var sequencer in component)
            {
                if (sequencer.skip) continue;
                StartCoroutine(FillExecute(sequencer));
            }
        }
        
        
        /// <summary>
        /// Delays are measured from the enable, not chained: steps at 1 and 3 seconds run 1 and 3
        /// seconds in, not at 4.
        /// </summary>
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
