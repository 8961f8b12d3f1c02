using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// A tile of an item that is not rolled yet, only its template (the prefab shows it).
    /// </summary>
    public class EquipmentTemplateRewardSlot : BaseRewardSlot
    {
        public void Init(EquipmentTemplate template)
        {
            SetCount(string.Empty);
        }
    }
}
