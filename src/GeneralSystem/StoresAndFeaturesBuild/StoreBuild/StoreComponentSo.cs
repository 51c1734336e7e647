/*
 * Defines a store as a ScriptableObject asset with a name, a description and the item assets it
 * offers. OpenStore and PositionerStore identify stores by comparing NameComponent strings, so
 * each store asset needs a distinct name.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild
{
    [CreateAssetMenu(fileName = "Store Component", menuName = "GameLogic/Store/Store Component", order = 0)]
    public class StoreComponentSo : ScriptableObject
    {
        [SerializeField] private string nameComponent;
        [SerializeField] private string descriptionComponent;
        [SerializeField] private StoreItemSo[] storeItemSo;
        public string NameComponent => nameComponent;
        public string DescriptionComponent => descriptionComponent;
        public StoreItemSo[] StoreItemSo => storeItemSo;
    }
}
