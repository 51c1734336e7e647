/*
 * Shows one UI widget per inventory slot, in a grid under this transform, and keeps each amount
 * label current. CreateDisplay builds widgets for the slots present at Start. UpdateDisplay runs
 * every frame: it refreshes the text of slots it already knows and builds widgets for slots it has
 * not seen. Slots are matched by object reference in _itemsDisplayed, so a slot replaced by a new
 * object, as after InventoryObject.Load or Clear, gets a fresh widget.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer
{
    using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.Invetory;
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class DisplayInventory:MonoBehaviour
    {
        public GameObject inventoryPrefab;

        /// <summary>
        /// InventorySlot does not override Equals or GetHashCode, so the keys compare by reference.
        /// </summary>
        private readonly Dictionary<InventorySlot, GameObject> _itemsDisplayed = new Dictionary<InventorySlot, GameObject>();
        
        public InventoryObject inventory;

        public int xStart;
        public int yStart;
        public int xSpaceBetweenItem;
        public int numberOfColumn;
        public int ySpaceBetweenItems;
        
        private void Start()
        {
            CreateDisplay();
        }

        private void Update()
        {
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            for (var i = 0; i < inventory.Container.Items.Count; i++)
            {
                var slot = inventory.Container.Items[i];
                
                if (_itemsDisplayed.ContainsKey(inventory.Container.Items[i]))
                {
                    // The "n0" format adds culture-dependent digit grouping with no decimals. For
                    // example, 1234 becomes "1,234" under an English culture.
                    _itemsDisplayed[slot].GetComponentInChildren<TextMeshProUGUI>().text = inventory.Container.Items[i].amount.ToString("n0");
                }
                else
                {
                    var slotWidget = Instantiate(inventoryPrefab, Vector3.zero, Quaternion.identity, transform);
                    // The prefab's first child must hold the icon Image. The sprite comes from the
                    // database entry whose key equals the slot item's Id.
                    slotWidget.transform.GetChild(0).GetComponentInChildren<Image>().sprite =
                        inventory.database.GetItem[slot.item.Id].uiDisplay;

                    // Placement follows the slot's list index, so the grid order matches the
                    // container order.
                    slotWidget.GetComponent<RectTransform>().localPosition = GetPosition(i);
                    slotWidget.GetComponentInChildren<TextMeshProUGUI>().text = slot.amount.ToString("n0");
                    _itemsDisplayed.Add(slot, slotWidget);
                }
            }
        }

        private void CreateDisplay()
        {
            for (var i = 0; i < inventory.Container.Items.Count; i++)
            {
                var slot = inventory.Container.Items[i];
                var slotWidget = Instantiate(inventoryPrefab, Vector3.zero, Quaternion.identity, transform);
                slotWidget.transform.GetChild(0).GetComponentInChildren<Image>().sprite =
                    inventory.database.GetItem[slot.item.Id].uiDisplay;

                slotWidget.GetComponent<RectTransform>().localPosition = GetPosition(i);
                slotWidget.GetComponentInChildren<TextMeshProUGUI>().text = slot.amount.ToString("n0");
                _itemsDisplayed.Add(slot, slotWidget);
            }
        }

        /// <summary>
        /// The column is i % numberOfColumn and the row is i / numberOfColumn, with rows going
        /// downward. For example, with 4 columns, i = 5 gives column 1 and row 1, so the widget
        /// sits at (xStart + xSpaceBetweenItem, yStart - ySpaceBetweenItems). A numberOfColumn of 0
        /// throws DivideByZeroException.
        /// </summary>
        public Vector3 GetPosition(int i)
        {
            return new Vector3(xStart + (xSpaceBetweenItem * (i % numberOfColumn)),
                yStart + (-ySpaceBetweenItems * (i / numberOfColumn)), 0);
        }
    }
}
