/*
 * Four attributes valued 0 to 3 in alphabetical order; Agility is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic
{
    // ReSharper disable InconsistentNaming
    public enum AttributesItem
    {
        Agility, Intellect, Stamina, Strength
    }
}
