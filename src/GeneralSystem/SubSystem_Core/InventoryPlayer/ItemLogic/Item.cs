/*
 * Runtime copy of an item asset, holding its name, id and buffs. Each buff copies the attribute
 * and range, then rolls its own value, so two Items from one asset can differ.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic
{
    using System;

    [Serializable]
    public class Item
    {
        public string Name;
        public int Id;
        public ItemBuff[] Buffs;
        
        public Item(InventoryItemSo item)
        {
            // The Unity object name of the asset, not a separate display field.
            Name = item.name;
            Id = item.id;
            // A null Buffs array on the asset throws here.
            Buffs = new ItemBuff[item.Buffs.Length];
            for (var i = 0; i < Buffs.Length; i++)
            {
                Buffs[i] = new ItemBuff(item.Buffs[i].min, item.Buffs[i].max)
                {
                    attribute = item.Buffs[i].attribute
                };
            }
        }
    }
}
