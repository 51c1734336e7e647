/*
 * Unity component that switches its own GameObject off as soon as the component becomes enabled.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ContactActionsBuild
{
    public class ShieldProtectorComponent : MonoBehaviour
    {
        /// <summary>
        /// The Inspector limits this value to between 5 and 15.
        /// </summary>
        [SerializeField, Range(5f, 15f)]
        private float timeProtector = 7f;
        
        private void OnEnable()
        {
            // Deactivating the object also disables this component, so this runs again only when
            // the object is reactivated.
            gameObject.SetActive(false);
        }
    }
}
