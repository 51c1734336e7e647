/*
 * Item asset marked as Health in Awake, with an amount of health it restores.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic
{
    using UnityEngine;
    
    [CreateAssetMenu(fileName = "New Inventory Item", menuName = "GameLogic/Inventory System/Item/Health")]
    public class HealthItem : InventoryItemSo
    {
        public int restoreHealthValue;

        private void Awake()
        {
            type = ItemInventoryType.Health;
        }
    }
}
