/*
 * Spawns the configured object from ObjectManagerPlayer at this object's current position every
 * time the component is enabled, including each time a pooled object comes back.
 */
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object
{
    public class AutoInvokeObjectRecycle : MonoBehaviour
    {
        [SerializeField] private ObjectScriptableObject objectWhenBreak;

        private void OnEnable()
        {
            ObjectManagerPlayer.Instance.Request(objectWhenBreak, gameObject.transform.position);
        }
    }
}
