/*
 * Keeps the runtime state of a defence type inside a room: its current grade, an unlocked flag,
 * and one subtype record for each configured subtype id. The record is also the data provider for
 * its own UpgradeState, which calls HasUpgrade, GetFullUpgradeTime and CompleteUpgrade. Completing
 * an upgrade moves the type to the next grade and pushes that grade to every subtype. Lock checks
 * go through DefenceRestrictionsHelper.CheckType, using the grade of the containing room.
 * Unlocking is one-way: TryUnlock sets the flag once the check passes and raises OnUnlocked.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;
using Sh.Settings;
using UpgradeStateData = Sh.Defence.UpgradeState.IUpgradeDataProvider;

namespace Sh.Defence
{
    public class DefenceTypeRecord : IDefenceTypeRecord, UpgradeStateData
    {
        private readonly DefenceType _data;

        /// <summary>
        /// Filled only in the constructor, in SubtypesList order; the list is not changed
        /// afterwards.
        /// </summary>
        private readonly List<DefenceSubtypeRecord> _subTypes = new List<DefenceSubtypeRecord>();

        private readonly UpgradeState _upgradeState;

        private DefenceType.Types.DefenceTypeGrade _grade;

        /// <summary>
        /// Set by the constructor or by TryUnlock; nothing here sets it back to false.
        /// </summary>
        private bool _unlocked;

        private RoomBase _containingRoom;

        public DefenceTypeRecord(DefenceType data, int grade, bool unlocked, RoomBase room)
        {
            _data = data;
            _unlocked = unlocked;
            _grade = GetGrade(grade);
            _upgradeState = new UpgradeState(this);
            _containingRoom = room;

            // Subtype ids unknown to DefenceData are skipped silently. Each created subtype starts
            // at this type's grade, so subtype data needs a grade entry for each type grade.
            foreach (int id in _data.SubtypesList)
            {
                if (!DataHelper.DefenceData.ContainsSubtype(id))
                {
                    continue;
                }

                _subTypes.Add(new DefenceSubtypeRecord(DataHelper.DefenceData.GetSubtype(id), Grade, this));
            }
        }

        public IUpgradeState UpgradeState
        {
            get { return _upgradeState; }
        }

        public UpgradeState MutableUpgradeState
        {
            get { return _upgradeState; }
        }

        public DefenceType Data
        {
            get { return _data; }
        }

        public int Grade
        {
            get { return _grade.Grade; }
        }

        public int Id
        {
            get { return _data.Id; }
        }

        public event VoidDelegate OnUnlocked;

        public bool HasUpgrade()
        {
            // The next grade is always Grade + 1, so a gap in the configured grades ends upgrades
            // there.
            return DataHelper.DefenceData.ContainsType(_data.Id, Grade + 1);
        }

        /// <summary>
        /// Callers must check HasUpgrade first: past the last grade GetGrade returns null, and
        /// reading UpgradeTime on it fails.
        /// </summary>
        public int GetFullUpgradeTime()
        {
            return GetGrade(Grade + 1).UpgradeTime;
        }

        public void CompleteUpgrade()
        {
            if (HasUpgrade() == false)
            {
                Sh.Utils.Log.Logger.Error("DefenceType CompleteUpgrade no grade");
                return;
            }

            // The type grade changes first, so each SetGrade below receives the new grade and
            // raises OnUpgrade on every subtype whose grade changed.
            _grade = GetGrade(Grade + 1);

            foreach (DefenceSubtypeRecord subTypesRecord in _subTypes)
            {
                subTypesRecord.SetGrade(Grade);
            }
        }

        public IEnumerable<IDefenceSubtypeRecord> GetSybTypes()
        {
            return _subTypes.Cast<IDefenceSubtypeRecord>();
        }

        public void ForEachSubType(System.Action<DefenceSubtypeRecord> action)
        {
            foreach (DefenceSubtypeRecord subtypeRecord in _subTypes)
            {
                action(subtypeRecord);
            }
        }

        public IDefenceSubtypeRecord GetSelectedSubtype()
        {
            return GetSelectedSubtypeMutable();
        }

        /// <summary>
        /// Returns the first applied subtype in list order, or null when none is applied.
        /// </summary>
        public DefenceSubtypeRecord GetSelectedSubtypeMutable()
        {
            return _subTypes.FirstOrDefault(record => record.IsApplied);
        }

        /// <summary>
        /// Checks run in order: at maximum grade both texts are MaxLevel; next, a locked type
        /// returns its own lock result; last, the arsenal requirement of the next grade is checked.
        /// </summary>
        public DefenceRestrictionsHelper.CheckResult IsUpgradeUnlocked()
        {
            if (HasUpgrade() == false)
            {
                Sh.Utils.Log.Logger.Error(string.Format("IsUpgradeUnlocked : defence type {0} is at maximum upgrade", Id));
                return new DefenceRestrictionsHelper.CheckResult(false,
                    Localization.Get("LID.ArsenalDialog.MaxLevel"),
                    Localization.Get("LID.ArsenalDialog.MaxLevel"));
            }

            DefenceRestrictionsHelper.CheckResult unlocked = IsUnlocked();
            if (unlocked.Available == false)
            {
                return unlocked;
            }

            return DefenceRestrictionsHelper.CheckType(Data, Grade + 1, GetArsenalRoomGrade());
        }

        private DefenceType.Types.DefenceTypeGrade GetGrade(int grade)
        {
            return
                _data.GradesList.FirstOrDefault(typeGrade => typeGrade.Grade == grade);
        }

        public ResourcesCollection GetUpgradePrice()
        {
            if (!HasUpgrade())
            {
                Sh.Utils.Log.Logger.Error("GetUpgradePrice defence has no grade");
                // At maximum grade an empty price is returned instead of null.
                return new ResourcesCollection(new KeyValuePair<ResourceType, int>[]{});
            }

            return ResourcesCollection.CreateFromData(GetGrade(Grade + 1).UpgradePrice);
        }

        /// <summary>
        /// Reports only and never changes the flag; TryUnlock is the method that records an unlock.
        /// </summary>
        public DefenceRestrictionsHelper.CheckResult IsUnlocked()
        {
            if (_unlocked)
            {
                return new DefenceRestrictionsHelper.CheckResult(true, string.Empty, string.Empty);
            }

            return DefenceRestrictionsHelper.CheckType(Data, Grade, GetArsenalRoomGrade());
        }

        public void TryUnlock()
        {
            if (_unlocked)
            {
                return;
            }

            DefenceRestrictionsHelper.CheckResult checkResult =
                DefenceRestrictionsHelper.CheckType(Data, Grade, GetArsenalRoomGrade());
            if (checkResult.Available == false)
            {
                return;
            }

            _unlocked = true;

            if (OnUnlocked != null)
            {
                OnUnlocked();
            }
        }

        public DefenceSubtypeRecord GetDefaultSubtype()
        {
            return _subTypes.FirstOrDefault(record => record.Id == _data.DefaultSubtypeId);
        }

        /// <summary>
        /// Without a room, logs an error and assumes room grade 1.
        /// </summary>
        private int GetArsenalRoomGrade()
        {
            if (_containingRoom == null)
            {
                Sh.Utils.Log.Logger.Error("GetArsenalRoomGrade no room");
                return 1;
            }

            return _containingRoom.Room.Grade;
        }
    }
}
