/*
 * One stat bonus with a range and a rolled value. The constructor rolls the value once, and
 * GenerateValue can roll it again.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic
{
    using System;
    using UnityEngine;
    
    [Serializable]
    public class ItemBuff
    {
        public AttributesItem attribute;
        public int value;
        public int min;
        public int max;

        public ItemBuff(int minV, int maxV )
        {
            min = minV;
            max = maxV;
            GenerateValue();
        }

        public void GenerateValue()
        {
            // The integer Random.Range excludes max. For example, min 1 and max 5 gives 1 to 4,
            // and equal min and max gives min.
            value = UnityEngine.Random.Range(min, max);
        }
    }
}
