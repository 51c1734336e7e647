using System.IO;
using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer;
using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.Invetory;
using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>
    /// The player's inventory: the inventory asset, its items and database, the scene's InventoryPlayer and the
    /// grid that shows it.
    /// </summary>
    public class StoreInventoryTests : GameTest
    {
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
            item.uiDisplay = new Sprite();
            return item;
        }

        [Fact]
        public void CollectedItemsAreSavedOnQuitAndLoadedBackNextSession()
        {
            var potion = ItemAsset<HealthItem>("Potion");
            var blade = ItemAsset<EquipmentItem>("Blade", new ItemBuff(1, 5) { attribute = AttributesItem.Strength });
            var inventory = Inventory(potion, blade);
            var player = Make<InventoryPlayer>(p => p.inventoryObject = inventory);

            player.CollectItem(potion, 2);
            player.CollectItem(potion, 3);
            player.CollectItem(blade, 1);
            player.CollectItem(blade, 1);
            var rolled = inventory.Container.Items[1].item.Buffs[0].value;
            Application.Quit();

            Assert.True(File.Exists(Application.dataPath + "/inventory.json"));
            Assert.Empty(inventory.Container.Items);

            EngineLoop.Reset();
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

        [Fact]
        public void WithNoSaveTheInventoryKeepsItsItemsAndClearEmptiesIt()
        {
            var potion = ItemAsset<HealthItem>("Potion");
            var inventory = Inventory(potion);
            inventory.AddItem(potion.CreateItem(), 4);

            inventory.Load();
            Assert.Equal(4, Assert.Single(inventory.Container.Items).amount);

            inventory.Clear();
            Assert.Empty(inventory.Container.Items);
        }

        [Fact]
        public void TheGridShowsOneWidgetPerSlotWithItsIconAndAmount()
        {
            var potion = ItemAsset<HealthItem>("Potion");
            var gem = ItemAsset<DefaultItem>("Gem");
            var inventory = Inventory(potion, gem);
            inventory.AddItem(potion.CreateItem(), 1200);

            var prefabs = new GameObject("prefabs");
            prefabs.SetActive(false);
            var widget = new GameObject("slot", typeof(RectTransform));
            widget.transform.SetParent(prefabs.transform);
            var icon = new GameObject("icon", typeof(RectTransform), typeof(Image));
            icon.transform.SetParent(widget.transform);
            var label = new GameObject("amount", typeof(RectTransform), typeof(TextMeshProUGUI));
            label.transform.SetParent(widget.transform);

            var grid = Make<DisplayInventory>(d =>
            {
                d.inventory = inventory;
                d.inventoryPrefab = widget;
                d.xStart = 10;
                d.yStart = 100;
                d.xSpaceBetweenItem = 50;
                d.ySpaceBetweenItems = 40;
                d.numberOfColumn = 1;
            });
            EngineLoop.Step(0.02f);
            inventory.AddItem(gem.CreateItem(), 2);
            inventory.AddItem(potion.CreateItem(), 1);
            EngineLoop.Step(0.02f);

            Assert.Equal(2, grid.transform.childCount);
            var first = grid.transform.GetChild(0);
            var second = grid.transform.GetChild(1);
            Assert.Equal(1201.ToString("n0"), first.GetComponentInChildren<TextMeshProUGUI>().text);
            Assert.Same(potion.uiDisplay, first.GetComponentInChildren<Image>().sprite);
            Assert.Equal("2", second.GetComponentInChildren<TextMeshProUGUI>().text);
            Assert.Same(gem.uiDisplay, second.GetComponentInChildren<Image>().sprite);
            Assert.Equal(new Vector3(10, 60, 0), second.GetComponent<RectTransform>().localPosition);
        }
    }
}
