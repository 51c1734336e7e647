/*
 * Keeps one shared instance that places a displayed object at the active store's anchor transform.
 * Stores map to anchors by array position: storeComponents[i] pairs with positionSMainObject[i],
 * and the pair is chosen by name when StoreManager raises its change event. SetObjectInPosition
 * hides the object shown before, then moves and activates the new one, so objects placed through
 * it replace each other.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild
{
    public class PositionerStore : MonoBehaviour
    {
        public static PositionerStore Instance { get; set; }
        
        [SerializeField] private StoreComponentSo[] storeComponents;
        [SerializeField] private Transform[] positionSMainObject;
        public Transform _positionMainObject;
        
        private GameObject _objTemporal;
        
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                return;
            }
            
            // A second instance only logs the error; it is neither assigned nor destroyed, so the
            // first one stays in Instance.
            GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }

        private void OnEnable()
        {
            StoreManager.Instance.OnChangeStore += ChangeStore;
        }

        private void OnDisable()
        {
            StoreManager.Instance.OnChangeStore -= ChangeStore;
        }

        public void ChangeStore(StoreComponentSo store)
        {
            // The first name match wins; if no name matches, _positionMainObject keeps its
            // previous anchor.
            for (int i = 0; i < storeComponents.Length; i++)
            {
                if (storeComponents[i].NameComponent == store.NameComponent)
                {
                    _positionMainObject = positionSMainObject[i];
                    return;
                }
            }
        }
        
        // Store system
        public void SetObjectInPosition(GameObject objectElement)
        {
            if (_positionMainObject == null)
            {
                // Resolves the anchor from StoreManager's current store when no change event has
                // set it yet.
                ChangeStore(StoreManager.Instance.currentStore);
            }
            
            if (_objTemporal != null)
            {
                _objTemporal.SetActive(false);
            }

            objectElement.transform.position = _positionMainObject.position;
            _objTemporal = objectElement;
            _objTemporal.SetActive(true);
        }
    }
}
