using System;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild
{
    /// <summary>
    /// One group of store models. A StoreItemSo names the group by IdAssetStore and its model by
    /// IndexObject, the index into assetsObject.
    /// </summary>
    [Serializable]
    public class AssetForStore
    {
        [SerializeField] private string idAssetStore;
        [SerializeField] private TypeAssetsStore typeAssetsStore;
        [SerializeField] private AssetReference[] assetsObject;

        public string IdAssetStore => idAssetStore;
        public TypeAssetsStore TypeAssetsStore => typeAssetsStore;
        public AssetReference[] AssetsObject => assetsObject;
    }
}
