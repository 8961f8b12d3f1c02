/*
 * Decides whether a defence type at a given grade, or a defence subtype, can be used with a given
 * arsenal room grade, and builds localized short and long texts that explain a lock. The id
 * overloads look the data up in DataHelper.DefenceData. If nothing is found they log an error and
 * return an unavailable result with empty texts; otherwise they pass on to the object overloads,
 * which do the work. The subtype check can run the type check first, then evaluates the subtype's
 * own restrictions, and joins both sets of texts with spaces.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Restrictions;
using Sh.Settings;

namespace Sh.Defence
{
    public static class DefenceRestrictionsHelper
    {
        /// <summary>
        /// Outcome of a check. In every path of this helper, an available result carries empty
        /// short and long descriptions.
        /// </summary>
        public class CheckResult
        {
            public readonly bool Available;
            public readonly string ShortDescription;
            public readonly string LongDescription;

            public CheckResult(bool available, string shortDescription, string longDescription)
            {
                Available = available;
                ShortDescription = shortDescription;
                LongDescription = longDescription;
            }
        }

        public static CheckResult CheckType(int typeId, int grade, int roomGrade)
        {
            DefenceType data = DataHelper.DefenceData.GetType(typeId);
            if (data == null)
            {
                Sh.Utils.Log.Logger.Error(string.Format("no type with id {0}", typeId));
                return new CheckResult(false, string.Empty, string.Empty);
            }

            return CheckType(data, grade, roomGrade);
        }

        /// <summary>
        /// Precondition: type is not null, since type.Id is read at once. A grade the data does not
        /// contain is logged and reported as unavailable with empty texts.
        /// </summary>
        public static CheckResult CheckType(DefenceType type, int grade, int roomGrade)
        {
            if (DataHelper.DefenceData.ContainsType(type.Id, grade) == false)
            {
                Sh.Utils.Log.Logger.Error(
                    string.Format("DefenceRestrictionsHelper.CheckType room has no type {0}", type.Id));
                return new CheckResult(false, string.Empty, string.Empty);
            }
            else
            {
                // ContainsType is checked first so that First finds a matching grade entry; if no
                // entry matched, First would throw.
                DefenceType.Types.DefenceTypeGrade typeData =
                    type.GradesList.First(typeGrade => typeGrade.Grade == grade);
                // Only a room grade strictly below the requirement locks; an equal grade passes.
                // The texts receive ArsenalRoomGrade minus one, so a requirement of 3 is passed to
                // the localized strings as 2.
                if (roomGrade < typeData.ArsenalRoomGrade)
                {
                    return
                        new CheckResult(false,
                            Localization.Get("LID.ArsenalDialog.LockedByArsenalLevelShort",
                                typeData.ArsenalRoomGrade - 1),
                            Localization.Get("LID.ArsenalDialog.LockedByArsenalLevelLong",
                                typeData.ArsenalRoomGrade - 1));
                }
            }

            return new CheckResult(true, string.Empty, string.Empty);
        }

        public static CheckResult CheckDefenceSubtype(int subtypeId, int roomGrade, int typeGrade, bool checkType)
        {
            DefenceSubtype data = DataHelper.DefenceData.GetSubtype(subtypeId);
            if (data == null)
            {
                Sh.Utils.Log.Logger.Error(string.Format("DefenceRestrictionsHelper.CheckDefenceSubtype npt subtype {0}",
                    subtypeId));
                return new CheckResult(false, string.Empty, string.Empty);
            }

            return CheckDefenceSubtype(data, roomGrade, typeGrade, checkType);
        }

        /// <summary>
        /// With checkType false the type check is skipped, and the null typeResult counts as
        /// available with no texts. With checkType true, typeGrade is checked against the type that
        /// owns this subtype. The restrictions are still evaluated when the type check fails, so
        /// both reasons can appear in the result.
        /// </summary>
        public static CheckResult CheckDefenceSubtype(DefenceSubtype subtype, int roomGrade, int typeGrade,
            bool checkType)
        {
            CheckResult typeResult = checkType == false
                ? null
                : CheckType(DataHelper.DefenceData.GetTypeForSubtype(subtype.Id), typeGrade, roomGrade);


            bool available = typeResult == null || typeResult.Available;
            string shortString = string.Empty;
            string longString = string.Empty;

            // The restriction context is built for the passed roomGrade. RestrictionsResult
            // converts to bool, and false means NotCompletedData holds the unmet restrictions.
            RestrictionsCollection restrictionsCollection = new RestrictionsCollection(subtype.RestrictionsList);
            RestrictionsResult<Restrictions.BaseRestriction> restrictionResult =
                restrictionsCollection.CheckOrGetNotCompleted(Restrictions.Context.RestrictionContext
                    .CreateForOverridenRoomGrade(roomGrade));
            if (restrictionResult == false)
            {
                available = false;
                List<Restrictions.BaseRestriction> list = restrictionResult.NotCompletedData.ToList();
                shortString = string.Join(" ", list.Select(r => r.GetShortDescription()).ToArray());
                longString = string.Join(" ", list.Select(r => r.GetDescription()).ToArray());
            }

            // Type texts come first and restriction texts are appended after a single space, with
            // no space when either side is empty. For example, type short text "A" and restriction
            // texts "B C" give "A B C".
            string shortResult = typeResult == null ? string.Empty : typeResult.ShortDescription;
            string longResult = typeResult == null ? string.Empty : typeResult.LongDescription;
            if (longString.Length > 0)
            {
                longResult = longResult.Length > 0 ? longResult + " " + longString : longString;
            }

            if (shortString.Length > 0)
            {
                shortResult = shortResult.Length > 0 ? shortResult + " " + shortString : shortString;
            }

            return new CheckResult(available, shortResult, longResult);
        }
    }
}
