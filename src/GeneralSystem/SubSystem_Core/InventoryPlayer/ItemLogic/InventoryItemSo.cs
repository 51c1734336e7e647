/*
 * Base for item assets. The id is overwritten by ItemDatabaseObject from the asset's array
 * position. CreateItem builds a runtime Item with newly rolled buff values.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic
{
    using UnityEngine;
    
    public abstract class InventoryItemSo : ScriptableObject
    {
        public bool CanSave = true;
        public int id;
        public Sprite uiDisplay;
        public ItemInventoryType type;
        [TextArea(15, 20)]
        public string description;
        public ItemBuff[] Buffs;

        public Item CreateItem()
        {
            return new Item(this);
        }
    }
}
