/*
 * Item asset whose Awake marks its type as Default. Awake runs when the asset instance is created
 * or loaded.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic
{
    using UnityEngine;

    [CreateAssetMenu(fileName = "New Inventory Item", menuName = "GameLogic/Inventory System/Item/Default")]
    public class DefaultItem : InventoryItemSo
    {
        public void Awake()
        {
            type = ItemInventoryType.Default;
        }
    }
}
