/*
 * Steps through a list of tutorial panels, showing each with ExecuteFeeling(true) and hiding it
 * with false. Enabling hides every panel and, with autoStart, shows the first one at once or after
 * a delay. NextStep hides the current panel and shows the next, at once or after that step's
 * delayNext. While a step shows, Time.timeScale can be lowered; it goes back to 1 after the last
 * step or on disable. A _currentStep of -1 means no step has been shown.
 */
namespace RaldaLor.Scripts.GeneralSystem.SuggestBuild.Tutorial
{
    using System;
    using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
    using RaldaLor.Scripts.UtilsBuild;
    using UnityEngine;

    public class TutorialSequence : MonoBehaviour
    {
        [SerializeField] private TutorialSequenceComponent[] listSteps;

        /// <summary>
        /// Applies only together with autoStart. Without autoStart nothing starts until NextStep.
        /// </summary>
        [SerializeField] private bool delayAutoStart;
        [SerializeField] [ConditionalProperty("delayAutoStart")] [Range(0.1f, 20f)]
        private float timeDelayAutoStart;

        [SerializeField] private bool autoStart;

        [SerializeField] private bool useDelay;

        /// <summary>
        /// Becomes Time.timeScale while a step shows, which also stretches the scaled Invoke
        /// delays. For example, a delayNext of 2 at level 0.5 takes about 4 real seconds.
        /// </summary>
        [SerializeField] private bool useSlowMotionBetween;
        [SerializeField] [ConditionalProperty("useSlowMotionBetween")] [Range(0.01f, 1f)]
        private float levelSlowMotion;
        
        [SerializeField] private bool useActionWhenNext;
        [SerializeField] [ConditionalProperty("useActionWhenNext")] private InteractionFeelLite feelWhenNext;

        private int _currentStep;

        private void OnEnable()
        {
            _currentStep = -1;
            foreach (var seq in listSteps)
            {
                // Hiding every step on enable makes a re-enable start from a clean state.
                seq.sequenceMinimal.ExecuteFeeling(false);
            }

            if (delayAutoStart)
            {
                if (autoStart)
                {
                    Invoke(nameof(StartTutorialStep), timeDelayAutoStart);
                }
            }
            else
            {
                if (autoStart)
                {
                    StartTutorialStep();
                }
            }
        }

        /// <summary>
        /// Stops any pending start or delayed step and hides all steps, so a late Invoke cannot
        /// re-show a step, and restores normal time, as the last step does.
        /// </summary>
        private void OnDisable()
        {
            CancelInvoke(nameof(StartTutorialStep));
            CancelInvoke(nameof(InvokeCustom));

            foreach (var seq in listSteps)
            {
                seq.sequenceMinimal.ExecuteFeeling(false);
            }

            if (useSlowMotionBetween)
            {
                Time.timeScale = 1.0f;
            }
        }

        /// <summary>
        /// Disabling the component runs OnDisable, which cancels pending calls and restores time.
        /// </summary>
        private void ShipDestroy()
        {
            enabled = false;
        }

        /// <summary>
        /// Moves from -1 to 0 on the first call. An empty listSteps throws in InvokeCustom.
        /// </summary>
        private void StartTutorialStep()
        {
            if (useActionWhenNext)
            {
                feelWhenNext.ExecuteFeeling(true);
            }
            
            _currentStep++;
            InvokeCustom();
        }
        
        public void NextStep()
        {
            // Before any step is shown (no auto start, or a delayed one still pending) the first
            // press shows the first step.
            if (_currentStep < 0)
            {
                // Cancels a pending delayed auto start, so it cannot advance a second time.
                CancelInvoke(nameof(StartTutorialStep));
                StartTutorialStep();
                return;
            }

            if (useActionWhenNext)
            {
                feelWhenNext.ExecuteFeeling(true);
            }
            
            // With 3 steps and the current step at 2, the test 3 >= 3 ends the tutorial. The index
            // stays at 2, so later presses only hide and log again.
            if (_currentStep + 1 >= listSteps.Length)
            {
                listSteps[_currentStep].sequenceMinimal.ExecuteFeeling(false);
                GameLog.LogMessage("End Step Tutorial", gameObject);

                if (useSlowMotionBetween)
                {
                    Time.timeScale = 1.0f;
                }
                
                return;
            }

            listSteps[_currentStep].sequenceMinimal.ExecuteFeeling(false);
            // The delay comes from the step being left, not the one about to appear.
            var timeDelayNext = listSteps[_currentStep].delayNext;

            _currentStep++;

            if (useDelay)
            {
                // During the delay no step is visible, and timeScale keeps the slow level set by
                // the previous step.
                Invoke(nameof(InvokeCustom), timeDelayNext);
            }
            else
            {
                InvokeCustom();
            }
        }

        private void InvokeCustom()
        {
            listSteps[_currentStep].sequenceMinimal.ExecuteFeeling(true);
            if (useSlowMotionBetween)
            {
                // Reapplied for each shown step, so the slow level holds until the end or until
                // disable.
                Time.timeScale = levelSlowMotion;
            }
        }
    }
    
    [Serializable]
    public class TutorialSequenceComponent
    {
        /// <summary>
        /// Seconds before the following step appears, used only when useDelay is set.
        /// </summary>
        [Range(0.1f, 20f)]
        [SerializeField]    
        public float delayNext;
        public InteractionFeelMinimal sequenceMinimal;
    }
}
