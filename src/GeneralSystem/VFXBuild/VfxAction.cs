/*
 * When enabled with autoStart, turns on a VFX GameObject and, after timeEffect seconds, turns it
 * off again. If isRecycleObject is set, it then releases this object through its RecycleObject
 * component.
 */
using System.Collections;
using UnityEngine;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.UtilsBuild;

namespace RaldaLor.Scripts.GeneralSystem.VFXBuild
{
    public class VfxAction: MonoBehaviour
    {
        public bool autoStart = true;
        public bool isRecycleObject = true;
        
        [ConditionalProperty("isRecycleObject")]
        [SerializeField]
        private RecycleObject recycleObject;
        [Header("Configuration VFX")]
        [SerializeField] 
        private GameObject vfxEffect;
        [Tooltip("Set the same value of duration effect.")]
        [SerializeField] 
        private float timeEffect = 1;

        private void Start()
        {
            if (isRecycleObject)
            {
                // Start replaces the Inspector reference with the component found on this
                // GameObject.
                recycleObject = GetComponent<RecycleObject>();
            }
        }

        private void OnEnable()
        {
            if (autoStart)
            {
                Activate();
            }
        }

        private void OnDisable()
        {
            
        }

        private void Activate()
        {
            vfxEffect.SetActive(true);
            
            // Unity stops coroutines when the GameObject is deactivated, so deactivating it before
            // timeEffect has passed skips Deactivate.
            StartCoroutine(CleanUp());
        }

        IEnumerator CleanUp()
        {
            // WaitForSeconds uses scaled time, so cleanup is held back while Time.timeScale is 0.
            yield return new WaitForSeconds(timeEffect);
            Deactivate();
        }
        
        private void Deactivate()
        {
            // Skips the effect when its object has been destroyed; releasing the recycle object
            // still happens.
            if (vfxEffect != null)
            {
                vfxEffect.SetActive(false);
            }

            if (isRecycleObject)
            {
                recycleObject.ReleaseObject();
            }
        }
    }
}
