using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Units.Stats;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The settlers part of a profile: their average potential, the best value of each stat among
    /// them, and how many rare items of each rarity the player has.
    /// </summary>
    public class ProfileUnitsData : IProfileUnitsData
    {
        public ProfileUnitsData(PlayerProfileData.Types.SettlersData settlers, IEnumerable<PlayerProfileData.Types.CoolStuffQuantity> coolStuff)
        {
            settlers = settlers ?? PlayerProfileData.Types.SettlersData.DefaultInstance;
            AveragePotential = settlers.AverageSettlersPotential;
            MaxStats = settlers.MaxSettlersStatsList.Select(stat => new UnitStatValue(stat.Type, Mathf.RoundToInt(stat.Value))).ToList();
            Equipments = coolStuff.Select(stuff => new RarityToCount(stuff.Rarity, stuff.Quantity)).ToList();
        }

        public float AveragePotential { get; private set; }

        public List<UnitStatValue> MaxStats { get; private set; }

        public List<RarityToCount> Equipments { get; private set; }

        public void Dispose()
        {
            MaxStats.Clear();
            Equipments.Clear();
        }
    }
}
