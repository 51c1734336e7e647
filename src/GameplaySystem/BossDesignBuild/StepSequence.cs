/*
 * Holds two InteractionFeelLite references, one for enabling a sequence step and one for disabling
 * it, and has no behaviour of its own.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild
{
    public class StepSequence : MonoBehaviour
    {
        public InteractionFeelLite enabledSequence; // The step to be executed
        public InteractionFeelLite disableSequence;
    }
}
