/*
 * A serializable struct that pairs a TypeAssetsGameEnum tag with one ObjectForGame and also an
 * ObjectForGame array. The inspector shows all three fields whatever the tag holds.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    [System.Serializable]
    public struct TypeAssetsGame
    {
        [SerializeField]
        public TypeAssetsGameEnum typeAssetsGame;
        [SerializeField]
        [Tooltip("Asset or gameObject of enemies")]
        public ObjectForGame assetForGame;
        [SerializeField]
        [Tooltip("Asset or gameObject of enemies")]
        public ObjectForGame[] assetsForGame;
    }
}
