/*
 * Holds the two interactions SequenceCinematicManager drives: enabledSequence receives true and
 * disableSequence receives false.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using UnityEngine;

namespace RaldaLor.Levels.CutScenes.Scripts
{
    public class StepCinematic: MonoBehaviour
    {
        public InteractionFeelLite enabledSequence;
        public InteractionFeelLite disableSequence;
    }
}
