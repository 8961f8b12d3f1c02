/*
 * Profile unit summary: average potential as a float, max stats, equipment counts by rarity, and
 * disposal.
 */
using System.Collections.Generic;
using Sh.Units.Stats;

namespace Sh.UnityUI
{
    public interface IProfileUnitsData
    {
        float AveragePotential { get; }
        
        List<UnitStatValue> MaxStats { get; }
        
        List<RarityToCount> Equipments { get; }

        void Dispose();
    }
}
