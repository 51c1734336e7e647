// Stand-in for the Addressables package's AssetReference (UnityEngine.AddressableAssets): a serialized reference to
// an addressable asset by GUID, whose RuntimeKey the stand-in Addressables resolves (see Addressables.cs).
using System;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    [Serializable]
    public class AssetReference
    {
        [SerializeField] private string m_AssetGUID = "";

        public AssetReference(string guid)
        {
            m_AssetGUID = guid;
        }

        public object RuntimeKey => m_AssetGUID;

        public AsyncOperationHandle<GameObject> InstantiateAsync(Transform parent = null, bool instantiateInWorldSpace = false)
        {
            return Addressables.InstantiateAsync(RuntimeKey, parent, instantiateInWorldSpace);
        }

        public bool ReleaseInstance(GameObject obj)
        {
            return Addressables.ReleaseInstance(obj);
        }

        /// <summary>
        /// Releases the asset this reference loaded itself. Only the reference's own LoadAssetAsync/LoadSceneAsync
        /// keep such a load, and nothing here loads through them, so there is never one: the package warns.
        /// </summary>
        public void ReleaseAsset()
        {
            Debug.LogWarning("Cannot release a null or unloaded asset.");
        }
    }
}
