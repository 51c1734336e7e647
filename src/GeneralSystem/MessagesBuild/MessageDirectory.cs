/*
 * Each time this object is enabled, it asks the shared MessageManager to create a pooled message
 * showing textArea.
 */
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.MessagesBuild
{
    public class MessageDirectory : MonoBehaviour
    {
        [HideInInspector]
        public string textArea;

        [SerializeField]
        private ObjectScriptableObject pool;

       void OnEnable()
        {
            MessageManager.Instance.RequiredMessage(pool, Vector3.zero, textArea );
        }
    }
}
