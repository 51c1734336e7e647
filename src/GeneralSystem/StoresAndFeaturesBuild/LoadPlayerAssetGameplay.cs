/*
 * Declares a serializable record of an asset index, a store asset type and a date string, and a
 * component that calls CreatePlayer on every enable, holding a target transform and two size
 * vectors.
 */
using System.Threading.Tasks;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild
{
    /// <summary>
    /// Serializable lets Unity save these fields and show them in the inspector when the class is
    /// used as a field type.
    /// </summary>
    [System.Serializable]
    public class IdentifierObjects
    {
        public int indexInAsset;
        public StoreBuild.TypeAssetsStore typeAssetsStore;
        public string date;
    }

    public class LoadPlayerAssetGameplay : MonoBehaviour
    {
        public Transform positionInGameplay;
        private GameObject _data;
        private Vector3 _originalSize;
        private readonly Vector3 _tempSize = new Vector3(0.27f, 0.27f, 0.2f);

        private void OnEnable()
        {
            CreatePlayer();
        }

        private async Task CreatePlayer()
        {
           
        }
    }
}
