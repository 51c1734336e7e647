namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.Invetory
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The slots of an InventoryObject, kept in one serializable object so the whole list is
    /// written and read back as one JSON text.
    /// </summary>
    [Serializable]
    public class Inventory
    {
        public List<InventorySlot> Items = new List<InventorySlot>();
    }
}
