/*
 * Defines a ScriptableObject asset, created from the editor menu, that holds AssetForStore entries
 * behind a getter-only property.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild
{
    [CreateAssetMenu(fileName = "Store Assets", menuName = "GameLogic/Store/Store Assets", order = 1)]
    public class StoreAssetsSo : ScriptableObject
    {
        [SerializeField] private AssetForStore[] assetForStores;
        public AssetForStore[] AssetForStores => assetForStores;
    }
}
