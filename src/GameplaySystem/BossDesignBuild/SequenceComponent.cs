using RaldaLor.Scripts.UtilsBuild;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild
{
    /// <summary>
    /// One entry of a timed sequence. timeExecute gives the time for its step, and skip marks a
    /// step to pass over.
    /// </summary>
    [System.Serializable]
    public class SequenceComponent
    {
        public string nameStep;
        public StepSequence step; // The step to be executed
        public float timeExecute; // The time to execute the step
        public bool skip;
    }
}
