/*
 * Rebuild must run first: it builds the restriction list that IsRootVisible, GetStat and
 * GetFormattedStatValue read. The unit checks report nothing to check, pass and a usable item,
 * since no unit is involved.
 */
using System.Collections.Generic;
using Sh.Restrictions;
using Sh.Settings;
using Sh.Units;

namespace Sh.UnityUI
{
    /// <summary>
    /// The unit stat a rune needs (merged into a weapon's when previewing the rune on it), as a
    /// card shows it: the lowest value, or a range up to one below the second value (10 and 20
    /// give "10-19"). It is not checked against a unit.
    /// </summary>
    public class EquipmentRestrictionsRunePreviewController : IEquipmentRestrictionsController
    {
        private readonly int _runeId;
        private readonly IList<Restriction> _weaponRestrictions;
        /// <summary>
        /// Starts empty, so IsRootVisible is false until Rebuild finds restrictions.
        /// </summary>
        private List<RestrictionUnitStat> _restrictions = new List<RestrictionUnitStat>();

        public EquipmentRestrictionsRunePreviewController(int runeId)
            : this(runeId, null)
        {
        }

        public EquipmentRestrictionsRunePreviewController(int runeId, IList<Restriction> weaponRestrictions)
        {
            _runeId = runeId;
            _weaponRestrictions = weaponRestrictions;
        }

        public void Rebuild()
        {
            // A null weapon list (the one-argument constructor) previews the rune alone; otherwise
            // the rune's stat needs are merged into the weapon's.
            IList<Restriction> restrictions = _weaponRestrictions == null
                ? (IList<Restriction>) DataHelper.Runes.GetRune(_runeId).RestrictionsList
                : EquipmentRestrictionsHelper.MergeWithRuneUnitStatRestrictions(_weaponRestrictions, _runeId);
            _restrictions = EquipmentRestrictionsHelper.GetSortedByValueRestrictions(restrictions);
        }

        public bool IsRootVisible()
        {
            return _restrictions.Count > 0;
        }

        /// <summary>
        /// Reads the first entry, so call it only while IsRootVisible is true; on an empty list the
        /// index throws.
        /// </summary>
        public UnitStat GetStat()
        {
            return _restrictions[0].GetData().Stat;
        }

        public string GetFormattedStatValue()
        {
            // A single restriction shows just its value, e.g. 15 gives "15"; with three or more,
            // only the first two form the range.
            if (_restrictions.Count == 1)
            {
                return StringUtils.FormatInt(_restrictions[0].GetData().RequiredValue);
            }
            return string.Format("{0}-{1}",
                StringUtils.FormatInt(_restrictions[0].GetData().RequiredValue),
                StringUtils.FormatInt(_restrictions[1].GetData().RequiredValue - 1));
        }

        public bool CheckRestrictionsNeeded()
        {
            // Returning false makes EquipmentRestrictionsView use the passed colour without asking
            // IsPassed.
            return false;
        }

        public bool IsPassed()
        {
            return true;
        }

        public Unit GetUnit()
        {
            return null;
        }

        public bool CheckItemUseless()
        {
            return false;
        }

        public string GetUselessDescription()
        {
            return string.Empty;
        }
    }
}
