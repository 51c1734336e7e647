/*
 * Plays a timed cutscene. On enable, each entry that isn't skipped waits its own timeExecute
 * seconds, then passes true to its step's enabledSequence and false to its disableSequence. All
 * waits start together, so the times are offsets from enable, not gaps: entries at 1 and 3 fire at
 * 1 s and 3 s.
 */
using System.Collections;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using UnityEngine;

namespace RaldaLor.Levels.CutScenes.Scripts
{
    public class SequenceCinematicManager: MonoBehaviour
    {
        public SequenceComponent [] component;

        private void OnEnable()
        {
            StartCinematic();
        }

        private void OnDisable()
        {
            // Passes false to both interactions of every entry, skipped ones included.
            foreach (var sequencer in component)
            {
               sequencer.step.enabledSequence.ExecuteFeeling(false);
               if (sequencer.step.disableSequence != null) sequencer.step.disableSequence.ExecuteFeeling(false);
            }
            // Needed because disabling only this component, not its GameObject, leaves coroutines
            // running.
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

        private IEnumerator FillExecute(SequenceComponent sequencer)
        {
            // WaitForSeconds counts scaled time, so a timeScale of 0 holds the sequence.
            yield return new WaitForSeconds(sequencer.timeExecute);
            sequencer.step.enabledSequence.ExecuteFeeling(true);
            if (sequencer.step.disableSequence != null)
                sequencer.step.disableSequence.ExecuteFeeling(false);
        }
    }
    
    [System.Serializable]
    public class SequenceComponent
    {
        public string nameStep;
        public StepCinematic step;
        /// <summary>
        /// Seconds counted from enable, not from the previous entry.
        /// </summary>
        public float timeExecute;
        public bool skip;
    }
}
