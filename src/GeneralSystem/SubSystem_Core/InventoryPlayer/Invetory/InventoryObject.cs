/*
 * ScriptableObject that holds the inventory Container, the item database used to find icons, and a
 * save path. AddItem stacks items without buffs onto an existing slot with the same Id, and gives
 * items with buffs a slot of their own. Save and Load round-trip Container as JSON through
 * JsonUtility, in a file under Application.persistentDataPath.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.Invetory
{
    using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic;
    using System.IO;
    using UnityEngine;
    
    [CreateAssetMenu(fileName = "New Inventory Item", menuName = "GameLogic/Inventory System/Inventory")]
    public class InventoryObject : ScriptableObject
    {
        public string savePath;
        public ItemDatabaseObject database;
        public Inventory Container;

        public void AddItem(Item item, int amount)
        {
            // Items with buffs never stack, because each one carries its own rolled values. Two
            // buffed swords make two slots, while two potions without buffs make one slot with the
            // amounts summed.
            if (item.Buffs.Length > 0)
            {
                Container.Items.Add(new InventorySlot(item.Id, item, amount));
                return;
            }

            // The first slot with a matching Id takes the amount.
            foreach (var slot in Container.Items)
            {
                if (slot.item.Id == item.Id)
                {
                    slot.AddAmount(amount);
                    return;
                }
            }

            Container.Items.Add(new InventorySlot(item.Id, item, amount));
        }



        [ContextMenu("Save")]
        public void Save()
        {
            var json = JsonUtility.ToJson(Container);
            // The path is savePath appended directly to Application.persistentDataPath, so savePath
            // needs its own leading separator.
            File.WriteAllText(Application.persistentDataPath + savePath, json);
        }

        public void Load()
        {
            // With no file, Container keeps whatever it already holds.
            if (!File.Exists(Application.persistentDataPath + savePath)) return;

            var json = File.ReadAllText(Application.persistentDataPath + savePath);
            // This assigns a new Inventory object, so slot references held elsewhere, such as
            // DisplayInventory's keys, no longer match.
            Container = JsonUtility.FromJson<Inventory>(json);
        }

        [ContextMenu("Clear")]
        public void Clear()
        {
            // Also a new object, with the same effect on outside slot references as Load.
            Container = new Inventory();
        }
    }
}
