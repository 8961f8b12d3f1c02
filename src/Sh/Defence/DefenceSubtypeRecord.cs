/*
 * Holds the runtime state of one defence subtype that belongs to a defence type record: its
 * current grade entry, whether it is applied, and a link back to the owning type. SetApplied and
 * SetGrade act only on a real change, then raise OnAppliedStateChanged or OnUpgrade.
 * CheckApplyRestrictions asks the owning type whether it is unlocked before it evaluates the
 * subtype's own restriction list.
 */
using System.Linq;
using Sh.Restrictions;
using Sh.Settings;

namespace Sh.Defence
{
    public class DefenceSubtypeRecord : IDefenceSubtypeRecord
    {
        private readonly IDefenceTypeRecord _type;

        /// <summary>
        /// GetGrade returns null for a grade missing from GradesList, so the grade passed to the
        /// constructor must exist in the data for Grade, GradeData and GetEnablePrice to work.
        /// </summary>
        private DefenceSubtype.Types.DefenceSubtypeGrade _grade;

        public DefenceSubtypeRecord(DefenceSubtype data, int grade, IDefenceTypeRecord type)
        {
            Data = data;
            IsApplied = false;
            _type = type;
            _grade = GetGrade(grade);
        }

        public event VoidDelegate OnAppliedStateChanged;

        public event VoidDelegate OnUpgrade;

        public int Grade
        {
            get { return _grade.Grade; }
        }

        public DefenceSubtype Data { get; private set; }

        public DefenceSubtype.Types.DefenceSubtypeGrade GradeData
        {
            get { return _grade; }
        }

        public bool IsApplied { get; private set; }

        public int Id
        {
            get { return Data.Id; }
        }

        public IDefenceTypeRecord Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Raises OnAppliedStateChanged only when the flag actually flips, so setting the same
        /// value twice is silent.
        /// </summary>
        public void SetApplied(bool value)
        {
            if (IsApplied == value)
            {
                return;
            }

            IsApplied = value;
            if (OnAppliedStateChanged != null)
            {
                OnAppliedStateChanged();
            }
        }

        /// <summary>
        /// A grade not found in the data is logged and ignored: the old grade stays and OnUpgrade
        /// is not raised.
        /// </summary>
        public void SetGrade(int grade)
        {
            if (Grade == grade)
            {
                return;
            }

            if (HasGrade(grade) == false)
            {
                Sh.Utils.Log.Logger.Error(string.Format("SetGrade: no defence subtype grade {0} {1}", Id, grade));
                return;
            }

            _grade = GetGrade(grade);

            if (OnUpgrade != null)
            {
                OnUpgrade();
            }
        }

        /// <summary>
        /// When the type is locked, returns false with the type's long description. Otherwise the
        /// result converts to bool, and on failure the short descriptions of the unmet restrictions
        /// are joined with spaces.
        /// </summary>
        public bool CheckApplyRestrictions(out string lockedDescription)
        {
            DefenceRestrictionsHelper.CheckResult typeResult = Type.IsUnlocked();
            if (typeResult.Available == false)
            {
                lockedDescription = typeResult.LongDescription;
                return false;
            }

            RestrictionsCollection restrictionsCollection = new RestrictionsCollection(Data.RestrictionsList);
            RestrictionsResult<string> result =
                restrictionsCollection.CheckOrGetNotCompletedShortDescriptions(Restrictions.Context.RestrictionContext
                    .Simple);
            lockedDescription = result == false ? string.Join(" ", result.NotCompletedData.ToArray()) : string.Empty;
            return result;
        }

        public ResourcesCollection GetEnablePrice()
        {
            return ResourcesCollection.CreateFromData(_grade.EnablePrice);
        }

        private bool HasGrade(int grade)
        {
            return GetGrade(grade) != null;
        }

        /// <summary>
        /// Linear search that returns the first entry with a matching grade, or null if none
        /// matches.
        /// </summary>
        private DefenceSubtype.Types.DefenceSubtypeGrade GetGrade(int grade)
        {
            foreach (DefenceSubtype.Types.DefenceSubtypeGrade typeGrade in Data.GradesList)
            {
                if (typeGrade.Grade == grade)
                {
                    return typeGrade;
                }
            }

            return null;
        }
    }
}
