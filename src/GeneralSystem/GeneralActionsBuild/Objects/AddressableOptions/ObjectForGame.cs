using System;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    /// <summary>
    /// Pairs an Addressables reference with the handle of its loaded GameObject, so the load can be
    /// read back and released later.
    /// </summary>
    [Serializable]
    public struct ObjectForGame
    {
        //Only use for AssetReference in inspector
        //Reference address of asset in Addresses
        public AssetReference asset;

        //reference to cache of current asset
        public AsyncOperationHandle<GameObject> AssetInMemory;
    }
}
