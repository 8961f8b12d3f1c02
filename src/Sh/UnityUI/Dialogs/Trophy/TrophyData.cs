/*
 * Wraps one trophy's settings definition and the player's record of it, and turns grade, progress
 * and receive date into display values and a Locked, New or Unlocked state for the trophy dialogs.
 * The constructor resolves a current grade (the one actually reached) and a next grade (the one
 * being worked toward) once, and most properties read from these two. UI code calls ClickHandler,
 * BeginDrag and EndDrag, and sets IsOnPedestal, to raise the matching events. CompareTo defines
 * the display order of a trophy list.
 */
using System;
using System.Linq;
using Sh.Settings;
using Sh.Trophy;
using TrophyGrade = Sh.Settings.Trophy.Types.TrophyGrade;
using Sh.Utils;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Trophy
{
    public class TrophyData : IComparable<TrophyData>
    {
        private readonly Sh.Settings.Trophy _data;

        /// <summary>
        /// Raw values from the player's record; all three are zero when no record is passed.
        /// </summary>
        private readonly int _gradeId;
        private readonly int _progress;
        private readonly int _receiveDate;

        private TrophyGrade _currentGrade;
        private TrophyGrade _nextGrade;

        public event Action<TrophiesCarouselItem> OnClick;
        public event Action<TrophyData> OnBeginDrag;
        public event Action<TrophyData> OnEndDrag;
        public event Action<TrophyData> OnUpdated;

        private bool _isOnPedestal;

        public bool IsOnPedestal
        {
            get { return _isOnPedestal; }
            // OnUpdated is raised on every assignment, even when the value does not change.
            set
            {
                _isOnPedestal = value;
                if (OnUpdated != null)
                {
                    OnUpdated(this);
                }
            }
        }

        /// <summary>
        /// Looks up the settings definition by the record's Id, so the record itself must not be
        /// null on this path.
        /// </summary>
        public TrophyData(PlayerTrophy trophy) : this(DataHelper.Trophy.GetTrophyById(trophy.Id), trophy) { }

        public TrophyData(Sh.Settings.Trophy data, PlayerTrophy playerTrophy)
        {
            _data = data;
            if (playerTrophy != null)
            {
                _gradeId = playerTrophy.Grade;
                _progress = playerTrophy.Progress;
                _receiveDate = playerTrophy.ReceiveDate;
            }
            else
            {
                _gradeId = 0;
                _progress = 0;
                _receiveDate = 0;
            }

            var lastReceivedRealGrade = _data.GradesList.FirstOrDefault(g => g.Grade == _gradeId);
            // The stored grade counts as reached only once progress meets its CounterLimit.
            // Example: grades 1, 2, 3 with limits 10, 20, 30 and a stored grade of 2. Progress 15
            // is below 20, so the current grade is 1. Progress 25 makes it 2. With no grade
            // matching the stored one, the current grade is looked up as number 0.
            int curGradeId = lastReceivedRealGrade != null ? (_progress < _data.GradesList.First(g => g.Grade == _gradeId).CounterLimit ? _gradeId - 1 : _gradeId) : 0;

            _currentGrade = playerTrophy == null ? null : _data.GradesList.FirstOrDefault(g => g.Grade == curGradeId);
            // Without a record, the next grade is the first in the list. Otherwise it is the first
            // grade numbered at or above the stored one, which can equal the current grade.
            _nextGrade = playerTrophy == null ? _data.GradesList[0] : _data.GradesList.FirstOrDefault(g => g.Grade >= _gradeId);

            // Locked whenever no current grade was found. New is only possible for a reached grade
            // whose record is flagged new.
            if (playerTrophy == null || _currentGrade == null)
            {
                State = TrophyDataState.Locked;
            }
            else if (_currentGrade != null && playerTrophy.IsNew)
            {
                State = TrophyDataState.New;
            }
            else
            {
                State = TrophyDataState.Unlocked;
            }
        }

        public int Id
        {
            get { return _data.Id; }
        }

        public string Name
        {
            get { return Localization.Get(Grade.Name); }
        }

        public string Description
        {
            get { return !string.IsNullOrEmpty(Grade.Description) ? Localization.Get(Grade.Description) : string.Empty; }
        }

        public int ReceiveDate
        {
            get { return _receiveDate; }
        }

        public string IconName
        {
            get { return Grade.Icon; }
        }

        public string ModelName
        {
            get { return Grade.ModelName; }
        }

        public Rarity Rarity
        {
            get { return Grade.Rarity; }
        }

        public string ConditionsDescription
        {
            get
            {
                // The next grade's condition takes priority, so a partly upgraded trophy shows
                // what the next level needs.
                if (_nextGrade != null)
                    return FormattedCondition(_nextGrade);
                if (_currentGrade != null)
                    return FormattedCondition(_currentGrade);
                return string.Empty;
            }
        }

        private string FormattedCondition(TrophyGrade grade)
        {
            return grade.HasCounterLimit
                ? Localization.Get(grade.Condition, grade.CounterLimit)
                : Localization.Get(grade.Condition);
        }

        public TrophyDataState State { get; private set; }

        public int Progress
        {
            get
            {
                // With a discontinuous counter, progress is counted from the previous grade's
                // limit. Example: stored grade 2, progress 15, grade 1 limit 10 gives 5. First
                // throws if no grade is numbered exactly one below the stored grade.
                if (_data.DiscontinuousCounter && _data.GradesList.Count > 1 && _gradeId != _data.GradesList.Min(g => g.Grade))
                {
                    int minus = _data.GradesList.First(g => g.Grade == (_gradeId - 1)).CounterLimit;
                    return _progress - minus;
                }
                return _progress;
            }
        }

        public int CounterLimit
        {
            get
            {
                if (_nextGrade != null)
                {
                    // Matches the rebased Progress. With limits of 10 for the current grade and 20
                    // for the next, a discontinuous counter shows 10 as the bar length.
                    return _data.DiscontinuousCounter && _currentGrade != null
                        ? _nextGrade.CounterLimit - _currentGrade.CounterLimit
                        : _nextGrade.CounterLimit;
                }
                // Reached only when there is no next grade, in which case a current grade is
                // required.
                if (_data.DiscontinuousCounter && _data.GradesList.Count > 1 && _gradeId != _data.GradesList.Min(g => g.Grade))
                {
                    int countMinus = _data.GradesList.First(g => g.Grade == (_gradeId - 1)).CounterLimit;
                    return _currentGrade.CounterLimit - countMinus;
                }
                return _currentGrade.CounterLimit;
            }
        }

        public bool IsHidden
        {
            get { return ! (_data.Visibility == Sh.Settings.Trophy.Types.VisibilityState.VISIBLE); }
        }

        public int PlaceOrder
        {
            get { return _data.PlaceInOrder; }
        }

        private TrophyGrade Grade
        {
            // Falls back to the next grade so a locked trophy still has a name, icon, model and
            // rarity to show.
            get { return _currentGrade == null ? (_nextGrade) : _currentGrade; }
        }

        public Color GradientColor
        {
            get { return State == TrophyDataState.Locked ? Palette.SlotBackground.InventorySlot : RarityColors.GetColor(Rarity); }
        }

        public Color GlowColor
        {
            get { return State == TrophyDataState.Locked ? Palette.SlotBackground.InventorySlot : RarityColors.GetColor(Rarity); }
        }

        public int Level // Counting from 1, not 0
        {
            // Based on the grade's position in GradesList, not on its grade number, so list order
            // matters.
            get { return _currentGrade == null ? 0 : _data.GradesList.IndexOf(_currentGrade) + 1; }
        }

        public int LevelCount
        {
            get { return _data.GradesList.Count; }
        }

        public enum TrophyDataState
        {
            Locked = 0,
            Unlocked = 1,
            New = 2
        }

        public void ClickHandler(TrophiesCarouselItem trophiesCarouselItem)
        {
            if (OnClick != null)
            {
                OnClick(trophiesCarouselItem);
            }

            // Clicking clears the New mark. A locked trophy stays locked.
            if (State != TrophyDataState.Locked)
            {
                State = TrophyDataState.Unlocked;
            }
        }

        public int CompareTo(TrophyData y)
        {
            // Trophies that are not locked come first. Among them, higher rarity comes first, then
            // the more recent receive date, then the higher Id.
            if (this.State != TrophyDataState.Locked)
            {
                if (y.State != TrophyDataState.Locked)
                {
                    if (this.Rarity != y.Rarity)
                    {
                        return -this.Rarity.CompareTo(y.Rarity);
                    }
                    {
                        var timestampCompare = y._receiveDate.CompareTo(this._receiveDate);
                        if (timestampCompare == 0)
                        {
                            return -this.Id.CompareTo(y.Id);
                        }
                        return timestampCompare;
                    }
                }

                return -1;
            }

            if (y.State != TrophyDataState.Locked)
            {
                return 1;
            }

            // Locked trophies sort visible before hidden, then by ascending Id.
            if (this.IsHidden == y.IsHidden)
                return this.Id.CompareTo(y.Id);

            if (!this.IsHidden && y.IsHidden)
                return -1;

            return 1;
        }

        public void BeginDrag()
        {
            if (OnBeginDrag != null)
            {
                OnBeginDrag(this);
            }
        }

        public void EndDrag()
        {
            if (OnEndDrag != null)
            {
                OnEndDrag(this);
            }
        }
    }
}
