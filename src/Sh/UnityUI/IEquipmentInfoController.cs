/*
 * Root of equipment info: supplies the data and name, fills an inventory slot, and hands out the
 * main stat, stats, restrictions, ability, buttons and gemstone controllers.
 */
namespace Sh.UnityUI
{
    public interface IEquipmentInfoController
    {
        EquipmentDataProvider GetData();
        void InitSlot(InventoryItem slot);
        string GetLocalizedName();
        IEquipmentMainStatController GetMainStatController();
        IEquipmentStatsController GetStatsController();
        IEquipmentRestrictionsController GetRestrictionsController();
        IEquipmentAbilityController GetAbilitiesController();
        IEquipmentButtonsController GetButtonsController();
        IEquipmentGemstonesStatsController GetGemstonesController();
        /// <summary>
        /// Receives the EquipmentInfo view itself.
        /// </summary>
        void AfterInit(EquipmentInfo equipmentInfo);
    }
}
