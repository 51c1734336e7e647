/*
 * Spawns a pooled object from ObjectManagerPlayer when a collider with one of the listed tags
 * enters this trigger, and returns it to its pool when that collider leaves. _entityObjectCreate
 * holds the spawned object between the two events, and _alreadyEnable blocks a second spawn while
 * one is out. If the spawned object has already been deactivated by the time the collider leaves,
 * the locator marks it as taken and spawns nothing more. Otherwise the release is counted as a
 * dodge in ReportActionManager.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.ReportBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object
{
    [RequireComponent(typeof(BoxCollider))]
    public class LocatorObjectInWorld : MonoBehaviour
    {
        public ObjectScriptableObject itemInWorld;
        [TagSelector] [SerializeField] private string[] entityActivator;


        [SerializeField] private TypeModeObject typeModeObject;
        [SerializeField] private bool useParent;
        [ConditionalProperty(nameof(useParent))] [SerializeField] private Transform parent;

        private bool _alreadyEnable;

        /// <summary>
        /// Outside switch: while false, both trigger handlers ignore every collider.
        /// </summary>
        public bool canOperate = true;

        private EntityObjectCreate _entityObjectCreate;
        private bool _isTake;

        public Action OnActive;

        private void OnTriggerEnter(Collider other)
        {
            if (!canOperate)
            {
                return;
            }

            if (Helpers.VerifiedString(entityActivator, other.tag))
            {
                // Only one spawned object can be out at a time. Once _isTake is set, nothing in
                // this class clears it, so the locator stays spent.
                if (_alreadyEnable || _isTake) return;
                Activate();
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (!canOperate)
            {
                return;
            }

            if (Helpers.VerifiedString(entityActivator, other.tag))
            {
                // Either nothing was spawned because Request returned null, or the object was
                // already taken.
                if (_entityObjectCreate == null || _isTake)
                {
                    return;
                }

                _alreadyEnable = false;
                // An inactive pooled object means something else released it while the collider
                // was inside, so it counts as taken rather than dodged.
                if (!_entityObjectCreate.ObjectPool.gameObject.activeSelf)
                {
                    _isTake = true;
                    _entityObjectCreate = null;
                    return;
                }

                ResetStateObject();
                ReportActionManager.Instance._quantityDodge += 1;
            }
        }

        private void ResetStateObject()
        {
            // Unparenting before the release keeps the pooled object from staying under parent
            // once it is back in its pool.
            if (useParent)
            {
                _entityObjectCreate.ObjectPool.transform.SetParent(null);
            }

            if (_entityObjectCreate.ObjectPool.TryGetComponent(out RecycleObject recycleObject))
            {
                recycleObject.ReleaseObject();
            }
            else
            {
                GameLog.LogError("The Object doesnt have RecycleObject");
            }

            _entityObjectCreate = null;
        }


        private void Activate()
        {
            _entityObjectCreate = ObjectManagerPlayer.Instance.Request(itemInWorld, transform.position);
            // On a failed request _alreadyEnable stays false, so the next entering collider tries
            // again.
            if (_entityObjectCreate == null)
            {
                return;
            }


            _alreadyEnable = true;
            if (useParent)
            {
                _entityObjectCreate.ObjectPool.transform.SetParent(parent);
            }

            OnActive?.Invoke();
        }
    }
}
