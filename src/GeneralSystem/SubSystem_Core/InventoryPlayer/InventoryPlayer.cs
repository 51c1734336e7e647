/*
 * Scene-side owner of the player's InventoryObject asset. It loads the asset's contents in Awake,
 * and on quit it saves them and then empties the in-memory item list so the asset keeps no runtime
 * items. CollectItem turns an item definition into a new Item and hands it to the asset's stacking
 * logic.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer
{
    using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.Invetory;
    using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic;
    using RaldaLor.Scripts.UtilsBuild;
    using UnityEngine;

    public class InventoryPlayer : MonoBehaviour
    {
        public InventoryObject inventoryObject;
        
        public static InventoryPlayer Instance { get; set; }

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("There are other instance for inventoryPlayer, please fix", gameObject);
            }
            
            // Runs for a duplicate instance too, since only the Instance assignment is guarded.
            inventoryObject.Load();
        }

        private void OnApplicationQuit()
        {
            inventoryObject.Save();
            
            // Clearing happens after Save, so the written file still holds the items.
            inventoryObject.Container.Items.Clear();
        }

        private void InitInventory()
        {
        }

        public void CollectItem(InventoryItemSo typeObjectItem, int quantityItem)
        {
            // Every call builds a new Item, so any buff values are rolled again for each
            // collection.
            var item = new Item(typeObjectItem);

            inventoryObject.AddItem(item, quantityItem);
        }
    }
}
