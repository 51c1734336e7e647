/*
 * Checks that items collected by the player are written to a JSON file under the persistent data
 * path when the application quits, that the in-memory container is then emptied, and that a new
 * inventory built in the next session reads the items back. The check covers stacking counts, item
 * ids and a buff's attribute and value.
 */
using System.IO;
using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer;
using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.Invetory;
using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic;
using UnityEngine;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>
    /// The player's inventory: the inventory asset, its items and database, and the scene's InventoryPlayer.
    /// </summary>
    public class StoreInventoryTests : GameTest
    {
        /// <summary>
        /// Builds a database from the given items and an empty container. savePath is relative and
        /// is appended to Application.persistentDataPath, as the file check below shows.
        /// </summary>
        private static InventoryObject Inventory(params InventoryItemSo[] items)
        {
            var database = ScriptableObject.CreateInstance<ItemDatabaseObject>();
            database.items = items;
            // Loading the asset deserializes it, which numbers the items and fills the lookup.
            database.OnAfterDeserialize();
            var inventory = ScriptableObject.CreateInstance<InventoryObject>();
            inventory.savePath = "/inventory.json";
            inventory.database = database;
            inventory.Container = new Inventory();
            return inventory;
        }

        private static T ItemAsset<T>(string name, params ItemBuff[] buffs) where T : InventoryItemSo
        {
            var item = ScriptableObject.CreateInstance<T>();
            item.name = name;
            item.Buffs = buffs;
            return item;
        }

        [Fact]
        public void CollectedItemsAreSavedOnQuitAndLoadedBackNextSession()
        {
            var potion = ItemAsset<HealthItem>("Potion");
            var blade = ItemAsset<EquipmentItem>("Blade", new ItemBuff(1, 5) { attribute = AttributesItem.Strength });
            var inventory = Inventory(potion, blade);
            var player = Make<InventoryPlayer>(p => p.inventoryObject = inventory);

            // Two potion pickups stack into one slot with id 0 and amount 5. Each blade pickup
            // gets its own slot with amount 1, so three slots are expected.
            player.CollectItem(potion, 2);
            player.CollectItem(potion, 3);
            player.CollectItem(blade, 1);
            player.CollectItem(blade, 1);
            // The blade's buff value is captured after collection, so that the reloaded value can
            // be compared with whatever the first slot held.
            var rolled = inventory.Container.Items[1].item.Buffs[0].value;
            // Quitting is expected both to write the file and to clear the container.
            Application.Quit();

            Assert.True(File.Exists(Application.persistentDataPath + "/inventory.json"));
            Assert.Empty(inventory.Container.Items);

            EngineLoop.Reset();
            // The next session uses new inventory and database objects built from the same item
            // assets. Only the saved file carries state across.
            var nextSession = Inventory(potion, blade);
            Make<InventoryPlayer>(p => p.inventoryObject = nextSession);

            var slots = nextSession.Container.Items;
            Assert.Equal(3, slots.Count);
            Assert.Equal(("Potion", 0, 5), (slots[0].item.Name, slots[0].id, slots[0].amount));
            Assert.Equal(("Blade", 1, 1), (slots[1].item.Name, slots[1].id, slots[1].amount));
            Assert.Equal(rolled, slots[1].item.Buffs[0].value);
            Assert.Equal(AttributesItem.Strength, slots[1].item.Buffs[0].attribute);
            Assert.Equal(("Blade", 1), (slots[2].item.Name, slots[2].amount));
        }
    }
}
