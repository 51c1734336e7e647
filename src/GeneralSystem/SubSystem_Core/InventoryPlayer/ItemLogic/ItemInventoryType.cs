/*
 * Health is 0, not Default, so an unset field reads Health.
 */
namespace RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic
{
    // ReSharper disable InconsistentNaming
    public enum ItemInventoryType
    {
        Health, Equipment, Default
    }
}
