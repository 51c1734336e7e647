/*
 * Hands a pooled object back to its factory, using the ids the factory sets through
 * SetConfiguration. Release can come from autoRecycle on enable, from being disabled while on
 * screen unless manualDisable is set, or from a direct call. It can be delayed by
 * customRecycleTime.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric
{
    public class RecycleObject : MonoBehaviour
    {
        public FactoryObjectsManage factoryObjectsManage;
        /// <summary>
        /// -1 until SetConfiguration assigns real ids.
        /// </summary>
        public int idObject = -1, idFactory = -1;
        public bool useEvent;
        [ConditionalProperty("useEvent")] public string nameEvent;
        public bool autoRecycle;
        public bool useCustomTime;
        [ConditionalProperty("useCustomTime")] [Range(0.1f, 20f)] public float customRecycleTime = 1f;
        public bool manualDisable;
        
        bool _isOnScreen;

        void OnEnable()
        {
            _isOnScreen = true;
            if (autoRecycle) ReleaseObject();
        }

        void OnDisable()
        {
            // Skipped after Release, which clears the flag, so disabling a released object does
            // not return it again.
            if (_isOnScreen && !manualDisable) ReleaseObject();
        }

        public void SetConfiguration(int id, int factory, FactoryObjectsManage objectsManage)
        {
            idObject = id;
            idFactory = factory;
            factoryObjectsManage = objectsManage;
        }

        public void ReleaseObject()
        {
            // With the default custom time the release happens 1 second later.
            if (useCustomTime)
                Invoke(nameof(Release), customRecycleTime);
            else
                Release();
        }


        /// <summary>
        /// The optional message is sent before handing the object back to the factory. A delayed
        /// release still pending is dropped, so the object goes back only once.
        /// </summary>
        public void Release()
        {
            CancelInvoke(nameof(Release));
            _isOnScreen = false;
            if (useEvent) SendMessage(nameEvent, SendMessageOptions.DontRequireReceiver);
            factoryObjectsManage.Release(idObject, idFactory);
        }
    }
}
