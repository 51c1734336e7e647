/*
 * Defines one store item as a ScriptableObject asset holding its state, an asset-store id, an
 * object index, an icon, a display name, a description, an integer price and a purchase type. All
 * are set in the inspector and read through getter-only properties.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild
{
    [CreateAssetMenu(fileName = "Store Item", menuName = "GameLogic/Store/Store Item", order = 1)]
    public class StoreItemSo : ScriptableObject
    {
        [SerializeField] private StateItem state;
        [SerializeField] private string idAssetStore;
        [SerializeField] private int indexObject;
        [SerializeField] private Sprite icon;
        [SerializeField] private string nameItem;
        /// <summary>
        /// TextArea makes the inspector show a multi-line text box for the description.
        /// </summary>
        [SerializeField, TextArea] private string descriptionItem;
        /// <summary>
        /// Stored as an int, so a price has no fractional part.
        /// </summary>
        [SerializeField] private int priceItem;
        [SerializeField] private TypeBuy typeBuy;

        public StateItem State => state;
        public string IdAssetStore => idAssetStore;
        public int IndexObject => indexObject;
        public Sprite Icon => icon;
        public string NameItem => nameItem;
        public string DescriptionItem => descriptionItem;
        public int PriceItem => priceItem;
        public TypeBuy TypeBuy => typeBuy;
    }
}
