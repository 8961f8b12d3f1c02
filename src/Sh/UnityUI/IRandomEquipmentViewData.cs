/*
 * Random equipment preview: icon, name, description, sale lock, rarity and its text, required stat
 * ranges per UnitStat, and gemstone slot range.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace Sh.UnityUI
{
    public interface IRandomEquipmentViewData
    {
        string GetIcon();
        string GetName();
        string GetDescription();
        bool LockedForSale();
        
        Rarity GetRarity();
        string GetRarityDescription();
        
        Dictionary<UnitStat, IntRange> GetRequiredStatRanges();
        IntRange GetGemstoneSlots();
    }
}
