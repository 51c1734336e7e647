/*
 * One inventory stack: the runtime Item, its id and a count. AddAmount adds with no bounds check,
 * so a negative value lowers the count below zero if large enough.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.Invetory
{
    using System;
    using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic;
    
    [Serializable]
    public class InventorySlot
    {
        public int id;
        public Item item;
        public int amount;

        public InventorySlot(int idV, Item itemVar, int amountVar)
        {
            id = idV;
            item = itemVar;
            amount = amountVar;
        }

        public void AddAmount(int value)
        {
            amount += value;
        }
    }
}
