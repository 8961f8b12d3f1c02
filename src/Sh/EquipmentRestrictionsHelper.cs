using System.Collections.Generic;
using System.Linq;
using Sh.Restrictions;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// The restrictions an equipment item puts on the unit that wears it: those of the item
    /// itself, and those of its description that the item does not set (same type and negation).
    /// </summary>
    public static class EquipmentRestrictionsHelper
    {
        public static List<Restriction> GetMergedRestrictions(EquipmentEntry entry)
        {
            var result = new List<Restriction>(entry.RestrictionsList);
            var description = DataHelper.EquipmentData.GetEquipment(entry.EquipmentId);
            if (description != null)
            {
                result.AddRange(description.RestrictionsList.Where(restriction =>
                    !result.Any(own => own.Type == restriction.Type && own.Negate == restriction.Negate)));
            }
            return result;
        }

        /// <summary>
        /// An equipment's restrictions with a rune put in: the rune's unit stat restrictions
        /// replace those of the same negation (the lower and the upper bound) of the equipment.
        /// </summary>
        public static List<Restriction> MergeWithRuneUnitStatRestrictions(IList<Restriction> restrictions, int runeId)
        {
            var runeRestrictions = DataHelper.Runes.GetRune(runeId).RestrictionsList
                .Where(restriction => restriction.Type == Restriction.Types.Type.UNIT_STAT)
                .ToList();
            var result = restrictions.Where(restriction => restriction.Type != Restriction.Types.Type.UNIT_STAT
                || !runeRestrictions.Any(rune => rune.Negate == restriction.Negate)).ToList();
            result.AddRange(runeRestrictions);
            return result;
        }

        /// <summary>
        /// The unit stat restrictions among the given ones, lowest required value first.
        /// </summary>
        public static List<RestrictionUnitStat> GetSortedByValueRestrictions(IList<Restriction> restrictions)
        {
            return restrictions
                .Where(restriction => restriction.Type == Restriction.Types.Type.UNIT_STAT)
                .Select(restriction => new RestrictionUnitStat(restriction))
                .OrderBy(restriction => restriction.GetData().RequiredValue)
                .ToList();
        }
    }
}
