/*
 * Moves a transform to positionToGo with a DOTween tween each time the component is enabled,
 * either at once or after timeToStart seconds. While lookToPosition is set, it also turns that
 * transform to face the target every frame. The transform that moves is customTransform or this
 * object's own. Disabling stops the move and puts it back where Awake found it.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.VFXBuild;
using RaldaLor.Scripts.UtilsBuild;
using DG.Tweening;
using UnityEngine;

namespace RaldaLor.Levels.CutScenes.Scripts
{
    public class MoveCinematic: MonoBehaviour
    {
        public bool useCustomTransform;
        [ConditionalProperty("useCustomTransform")]
        public Transform customTransform;
        public Transform positionToGo;
        /// <summary>
        /// Defaults to true, so the target is faced during the move and after it.
        /// </summary>
        public bool lookToPosition = true;
        public float timeDuration;
        public Ease typeEase ;
        public bool useDelay;
        [ConditionalProperty("useDelay")]
        [Range(0.01f, 20f)] 
        public float timeToStart;
        private Vector3 _originalPosition;
        public bool disableComplete;
        /// <summary>
        /// Null until the first Execute, and afterwards it keeps the last chosen transform across
        /// disables.
        /// </summary>
        private Transform _transformToUse;
        private void Awake()
        {
            // Captured once in Awake from the transform that moves, so a re-enable returns it to
            // this spot.
            _originalPosition = (useCustomTransform ? customTransform : transform).position;
        }
        private void OnEnable()
        {
           if (useDelay)
           {
               // Invoke counts scaled time, so with timeScale at 0 the move doesn't start.
               Invoke(nameof(Execute),timeToStart);
               return;
           }
           Execute();
        }

        private void Update()
        {
            // Does nothing during the delay, because no transform has been chosen before Execute
            // runs.
            if (!lookToPosition || _transformToUse == null) return;
            // Tracks the target's current position, so the turning goes on after the move ends.
            _transformToUse.transform.LookAt(positionToGo);
        }

        private void OnDisable()
        {
           // A pending delayed start and a running move are stopped, so the position put back
           // stays; OnEnable starts them again.
           CancelInvoke(nameof(Execute));
           if (_transformToUse == null) return;
           // Kill without completing skips OnComplete, so AfterComplete doesn't run here.
           _transformToUse.DOKill();
           _transformToUse.position = _originalPosition;
        }

        private void Execute()
        {
            _transformToUse = useCustomTransform ? customTransform : transform;
            
            // The destination is read once here, so a target that moves later isn't followed. For
            // example, with timeDuration 2 and Ease.Linear, half the distance is covered at 1 s.
            _transformToUse.DOMove(positionToGo.position, timeDuration).SetEase(typeEase).OnComplete(AfterComplete);
        }

        private void AfterComplete()
        {
            // Without disableComplete, the transform stays at the target until this component is
            // disabled.
            if (!disableComplete) return;
            // When the moved object is this one, deactivating it runs OnDisable, which resets the
            // position again.
            _transformToUse.position = _originalPosition;
            _transformToUse.gameObject.SetActive(false);
        }
    }
}
