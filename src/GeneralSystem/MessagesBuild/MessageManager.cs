/*
 * A scene-wide message spawner. RequiredMessage creates a pooled object through the factory at the
 * given vector, then writes the text into the first MessageComponent on that object or its
 * children.
 */
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.MessagesBuild
{
    public class MessageManager : MonoBehaviour
    {
        public static MessageManager Instance { get; set; }
        public Transform parentRectTransform;
        public FactoryObjectsManage factory;
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                // A duplicate only logs; it stays active and Instance keeps the first.
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
            }
        }
        public void RequiredMessage(ObjectScriptableObject pool, Vector3 direction ,string message)
        {
            factory.Create(pool.idInInventory, factory, direction).ObjectPool.GetComponentInChildren<MessageComponent>().SetText(message);
        } 
    }
}
