/*
 * Asset holding one movement preset whose fields match the per-object settings that
 * MoveObjectJobManage.IntoJob accepts, plus spawn, placement and visualization options; it has no
 * logic of its own.
 */
using RaldaLor.Scripts.GeneralSystem.SystemsObjects.Configuration;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement
{
    [CreateAssetMenu(fileName = "Move Component", menuName = "GameLogic/JobSystem/MovementComponent", order = 1)]
    public class MoveObjectJobSo : ScriptableObject
    {
        [Header("General Settings")]
        [SerializeField] public  bool autoAdd = true;
        [SerializeField] public  bool autoExit = true;
        
        [SerializeField ,Range(0, 1000)] public float speedMovement;
        [SerializeField] public bool canUseRandomSpeedMovement;
        [SerializeField , Range(0, 500)] public float speedRotation;
        [SerializeField] public bool canUseRandomSpeedRotation;
        public Vector3 orientationRotation = Vector3.zero;
        /// <summary>
        /// The lower bound of 0.1 keeps the pause before an arrived object resumes above zero.
        /// </summary>
        [SerializeField,Range(.1f, 60)] public float timeToRevertAction;
        [Header("Spatial Options")]
        [SerializeField] public TypeModeJob typeModeJob = TypeModeJob.ExitFromScene;
        [SerializeField] private bool useFollowTransform;
        public bool useRandomPosition;
        [ConditionalProperty(nameof(useRandomPosition)),Range(0, 2000f)] public int multiplierRandom;

        
        [Header("Visualization Mode")]
        [SerializeField] private ActivationModeOption activationModeOption;
    }
}
