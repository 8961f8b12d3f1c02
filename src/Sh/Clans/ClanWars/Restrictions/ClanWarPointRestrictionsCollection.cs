/*
 * Wraps a point's restrictions for squad building. Location restrictions are checked against the
 * current location and squad restrictions against individual units. Count limits cap squad size
 * together with the barracks' maximum worker count. Squad entries with only a limit cap the size,
 * while entries with a restriction object are unit checks.
 */
using System;
using System.Collections.Generic;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Clans.ClanWars.Restrictions
{
	public class ClanWarPointRestrictionsCollection
	{
		/// <summary>
		/// _locationRestircions stays null when the point has no location restrictions, and
		/// CheckOnlyLocationRestrictions treats that as passed.
		/// </summary>
		private readonly PointRestrictions _restrictions;
        private readonly RestrictionsCollection _locationRestircions;
		public ClanWarPointRestrictionsCollection(PointRestrictions restrictions)
		{
			_restrictions = restrictions;
            if (!_restrictions.LocationRestrictionsNullOrEmpty)
			{
				_locationRestircions = new RestrictionsCollection(_restrictions.LocationRestrictionsList);
			}
		}

        /// <summary>
        /// Limited entries pass Limit.Count as the format argument of their LID.
        /// </summary>
        public IList<string> GetSquadDescriptionsList()
        {
            var result = new List<string>();
            foreach (var sr in _restrictions.SquadRestrictionsList)
            {
                result.Add(sr.HasLimit ? Localization.Get(sr.LID, sr.Limit.Count) : Localization.Get(sr.LID));
            }
            return result;
        }

        /// <summary>
        /// The max-grade barracks worker count is the ceiling. Each limit-only entry overwrites
        /// result, so the last one wins. Example: 10 workers and a LESS 5 limit give min(4, 10) =
        /// 4; a MORE limit gives int.MaxValue and so 10.
        /// </summary>
        public int GetMaxUnitsInSquad()
        {
            var maxUnits = DataHelper.GetRoomMaxGrade(Game.Instance.Location.Rooms.GetRoomByType(Settings.Room.Types.Type.BARRACKS).Room).MaxWorkers;
            if (_restrictions.SquadRestrictionsNullOrEmpty)
                return maxUnits;
            var result = maxUnits;
            foreach (var squadRestriction in _restrictions.SquadRestrictionsList)
            {
                if (squadRestriction.HasLimit && !squadRestriction.HasRestriction)
                    result = GetMaxCountFromLimit(squadRestriction.Limit);
            }
            return Math.Min(result, maxUnits);
        }

        /// <summary>
        /// Turns a comparison into the largest allowed count. LESS excludes the count itself, MORE
        /// and MORE_OR_EQUAL set no upper bound, and unknown types throw.
        /// </summary>
        private static int GetMaxCountFromLimit(SquadRestriction.Types.CountLimiter limit)
        {
            switch (limit.Type)
            {
                case CompareType.EQUAL:
                    return limit.Count;
                case CompareType.LESS:
                    return limit.Count - 1;
                case CompareType.LESS_OR_EQUAL:
                    return limit.Count;
                case CompareType.MORE:
                    return int.MaxValue;
                case CompareType.MORE_OR_EQUAL:
                    return int.MaxValue;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public bool CheckOnlyLocationRestrictions()
		{
			if (_locationRestircions == null)
				return true;
			return _locationRestircions.Check(RestrictionContext.Simple);
		}

        public IList<string> GetOnlyLocationRestrictionText()
        {
            return ClanWarPointRestrictionLocalizations.CreateForOnlyLocationRestrictions(_restrictions);
        }

        public bool HasLocationRestrictions()
        {
	        return !(_locationRestircions == null);
        }

        /// <summary>
        /// Stops at the first failing restriction and shows its localized description as a warning
        /// message. Entries without a restriction object are skipped.
        /// </summary>
        public bool CheckAndShowNotificationForUnit(Units.Unit unit)
        {
            foreach (var squadRestriction in _restrictions.SquadRestrictionsList)
            {
	            if (!squadRestriction.HasRestriction) continue;
	            var restrictionObject = BaseRestriction.Create(squadRestriction.Restriction);
	            if (!restrictionObject.Check(UnitRestrictionContextFactory.Create(unit)))
	            {
		            Main.Instance.GuiManager.ShowMessage(Localization.Get(restrictionObject.GetDescription()), ColorUtils.Warning);
		            return false;
	            }
            }
            return true;
        }

        /// <summary>
        /// Runs the same checks as CheckAndShowNotificationForUnit but shows no message.
        /// </summary>
        public bool CheckForUnit(Units.Unit unit)
        {
            foreach (var squadRestriction in _restrictions.SquadRestrictionsList)
            {
	            if (!squadRestriction.HasRestriction) continue;
	            var restrictionObject = BaseRestriction.Create(squadRestriction.Restriction);
	            if (!restrictionObject.Check(UnitRestrictionContextFactory.Create(unit)))
	            {
		            return false;
	            }
            }
            return true;
        }
    }
}
