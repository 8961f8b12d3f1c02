/*
 * Profile battle stats: successful PvP attacks and defences, aggression icon and name, top spells
 * as ints, top fighters as strings, efficiency and power.
 */
using System.Collections.Generic;

namespace Sh.UnityUI
{
    public interface IProfileBattlesData
    {
        int SuccessfulPvpAttacksCount { get; }
        int SuccessfulPvpDefencesCount { get; }
        
        string AggressionIcon { get; }
        string AggressionLocalizedName { get; }
        
        IList<int> TopSpells { get; }
        IList<string> TopFighters { get; }

        int CurrentEfficiency { get; }
        int TotalEfficiency { get; }
        int Power { get; }
    }
}
