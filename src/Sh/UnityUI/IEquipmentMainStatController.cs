/*
 * One main equipment stat: its value, name, formatted text, whether a difference shows and its
 * direction, plus view customization and click handling.
 */
namespace Sh.UnityUI
{
    public interface IEquipmentMainStatController
    {
        IMainStat GetMainStat();
        string GetLocalizedName();
        string GetFormattedValue();
        
        bool IsDifferenceVisible();
        DifferenceType GetDifferenceType();

        void CustomizeView(EquipmentMainStatView view);
        void ClickHandler(EquipmentMainStatView view);
    }
}
