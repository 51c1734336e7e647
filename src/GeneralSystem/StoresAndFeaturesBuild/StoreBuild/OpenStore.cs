/*
 * Links one store definition to an interaction feel. While the object is enabled, it listens to
 * StoreManager's store-change event and turns the feel on only when the new store's name matches
 * its own; otherwise it turns the feel off. ActiveStore asks StoreManager to enter the configured
 * store.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild
{
    public class OpenStore : MonoBehaviour
    {
        [SerializeField] private StoreComponentSo storeSettings;
        [SerializeField] private InteractionFeelComponent operationOnEnter;

        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable means disabled objects get no
            // events; StoreManager.Instance must already exist when this runs.
            StoreManager.Instance.OnChangeStore += ChangeStore;
        }

        private void OnDisable()
        {
            StoreManager.Instance.OnChangeStore -= ChangeStore;
        }

        private void ChangeStore(StoreComponentSo data)
        {
            // With no feel assigned, the component logs a message and stops before comparing
            // names, so nothing is toggled.
            if (operationOnEnter == null)
            {
                GameLog.LogMessage("Operation Feel is empty", gameObject);
                return;
            }

            // Stores match by NameComponent string, so two assets with the same name count as the
            // same store.
            if (data.NameComponent != storeSettings.NameComponent)
            {
                operationOnEnter.DisableAction();
                return;
            }
            operationOnEnter.EnableAction();
        }
        
        public void ActiveStore()
        {
            StoreManager.Instance.EnterToStore(storeSettings);
        }
    }
}
