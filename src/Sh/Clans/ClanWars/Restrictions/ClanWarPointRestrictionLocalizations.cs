/*
 * Builds localized descriptions of a clan war point's location restrictions. Only room existing
 * grade restrictions are supported. Other types are logged and produce no line, so the result can
 * be shorter than the input list.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Clans.ClanWars.Restrictions
{
    public static class ClanWarPointRestrictionLocalizations
    {
        /// <summary>
        /// These pieces are concatenated in FromRoomRestriction to form a localization key.
        /// </summary>
        private const string LidPrefix = "LID.";
        private const string RoomRestrictionPart = "RestrictionRoom.";
        private const string MoreSuffix = "More";
        private const string MoreOrEqualSuffix = "MoreOrEqual";
        private const string LessSuffix = "Less";
        private const string LessOrEqualSuffix = "LessOrEqual";
        private const string EqualSuffix = "Equal";

        /// <summary>
        /// Reads only LocationRestrictionsList; squad restrictions are handled by
        /// ClanWarPointRestrictionsCollection.
        /// </summary>
        public static IList<string> CreateForOnlyLocationRestrictions(PointRestrictions restrictions)
        {
			var result = new List<string>();
            foreach (var restriction in restrictions.LocationRestrictionsList)
            {
                if (restriction.Type == Restriction.Types.Type.ROOM_EXISTING_GRADE)
                {
                    result.Add(FromRoomRestriction(restriction.GetExtension<RoomExistingGradeRestriction>(RoomExistingGradeRestriction.Ext)));
                }
                else
                {
                    Logger.Error("Not supported restriction for clan war point description !" + restriction.Type);
                }
            }
			return result;
        }

		/// <summary>
		/// The key is LID.RestrictionRoom. plus a comparison suffix, so MORE_OR_EQUAL gives
		/// LID.RestrictionRoom.MoreOrEqual. It is formatted with the localized room name and the
		/// required grade.
		/// </summary>
		private static string FromRoomRestriction(RoomExistingGradeRestriction restriction)
		{
            string lid = LidPrefix;
            lid += RoomRestrictionPart;
            var roomName = Localization.Get(DataHelper.GetRoomAnySizeAndGrade(restriction.RoomId).Name);
            lid += GetCompareSuffix(restriction.CompareType);
            var grade = restriction.Grade;
            return Localization.Get(lid, roomName, grade);
		}

        /// <summary>
        /// An unknown comparison is logged and yields an empty suffix, leaving the bare
        /// LID.RestrictionRoom. key.
        /// </summary>
        private static string GetCompareSuffix(CompareType type)
        {
            switch (type)
            {
                case CompareType.EQUAL:
                    return EqualSuffix;
                case CompareType.LESS:
                    return LessSuffix;
                case CompareType.LESS_OR_EQUAL:
                    return LessOrEqualSuffix;
                case CompareType.MORE:
                    return MoreSuffix;
                case CompareType.MORE_OR_EQUAL:
                    return MoreOrEqualSuffix;
                default:
                    Logger.Error("unexpected compare type " + type);
                    return string.Empty;
            }
        }
    }
}
