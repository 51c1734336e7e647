/*
 * Item asset marked as Equipment in Awake. It carries attack and defense bonuses, which are not
 * read in these files.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic
{
    using UnityEngine;
    
    [CreateAssetMenu(fileName = "New Inventory Item", menuName = "GameLogic/Inventory System/Item/Equipment")]
    public class EquipmentItem : InventoryItemSo
    {
        public float AttackBonus;
        public float DefenseBonus;

        private void Awake()
        {
            type = ItemInventoryType.Equipment;
        }
    }
}
