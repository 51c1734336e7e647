/*
 * Gives each item asset an index-based id and a lookup by that id. On deserialize, every entry in
 * items gets its array position as its id and goes into GetItem under that key, so reordering the
 * array changes the ids. The dictionary is rebuilt this way because Unity does not serialize
 * Dictionary fields. A null entry in items throws when its id is set.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer
{
    using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic;
    using System.Collections.Generic;
    using UnityEngine;
    
    [CreateAssetMenu(fileName = "New Inventory Item", menuName = "GameLogic/Inventory System/Item/Database")]
    public class ItemDatabaseObject : ScriptableObject, ISerializationCallbackReceiver
    {
        public Dictionary<int, InventoryItemSo> GetItem = new Dictionary<int, InventoryItemSo>();
        
        public InventoryItemSo[] items;

        public void OnBeforeSerialize()
        {
            GetItem = new Dictionary<int, InventoryItemSo>();
        }

        public void OnAfterDeserialize()
        {
            GetItem = new Dictionary<int, InventoryItemSo>();

            for (var i = 0; i < items.Length; i++)
            {
                items[i].id = i;
                GetItem.Add(i, items[i]);
            }
        }
    }
}
