/*
 * Holds the state and callbacks for one squad slot in the squads carousel. The flags are fixed at
 * construction. Units and owner arrive through SetUnits, and the callbacks through SetCallbacks
 * and SetEditCallbacks, so any of these may still be null when read. GetItemType derives the view
 * kind from this state, and setting ShowReplaceContent raises OnShowReplaceContent so the bound
 * carousel cell can show or hide its replace overlay.
 */
using System;
using Sh.ServerInteraction;

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    public class ClanWarSquadCarouselItemInfo : IClanWarSquadCarouselItemInfo
    {
        private bool _showReplaceContent;

        public ClanWarSquadCarouselItemInfo(bool squadWasPlaced, int slotIndex, int maxUnitsCount, int maxSlotsCount,
            bool restrictionsPassed, bool forEdit, bool lockedByEditor, bool canParticipate, bool isFinishedClanWar, UnitsPool unitsPool)
        {
            SquadWasPlaced = squadWasPlaced;
            SlotIndex = slotIndex;
            MaxUnitCount = maxUnitsCount;
            RestrictionsPassed = restrictionsPassed;
            ForEdit = forEdit;
            MaxSlotsCount = maxSlotsCount;
            LockedByEditor = lockedByEditor;
            CanParticipateInClanWar = canParticipate;
            IsFinishedClanWar = isFinishedClanWar;
            _unitsPool = unitsPool;
        }

        readonly UnitsPool _unitsPool;

        /// <summary>
        /// Stays null until SetUnits runs, and while null it makes the slot Empty.
        /// </summary>
        public System.Collections.Generic.IList<UnitEntry> Units { get; private set; }
        public int SlotIndex { get; private set; }
        public Action<int> OnPlaceAction { get; private set; }
        public Action<int> OnMoveAction { get; private set; }
        public Action<int> OnReplaceAction { get; private set; }
        public Action<int> OnExtractAction { get; private set; }
        public Character SquadOwner { get; private set; }
        public bool RestrictionsPassed { get; private set; }
        public bool ForEdit { get; private set; }
        public Action<int> ChangeSlotIndex { get; private set; }
        public int MaxSlotsCount { get; private set; }
        public Action<int> OkReplace { get; private set; }
        public Action CancelReplace { get; private set; }
        /// <summary>
        /// Has a public setter so the carousel cell can add and remove its handler. It is null
        /// while no handler is attached.
        /// </summary>
        public Action OnShowReplaceContent { get; set; }
        public bool CanParticipateInClanWar { get; private set; }
        public Action OnRemoveAction { get; private set; }
        public bool IsFinishedClanWar { get; private set; }

        public bool ShowReplaceContent
        {
            get { return _showReplaceContent; }
            // Raises the event on every assignment, even when the value is unchanged, so each set
            // makes a bound cell refresh its overlay.
            set
            {
                _showReplaceContent = value;
                if (OnShowReplaceContent != null)
                {
                    OnShowReplaceContent();
                }
            }
        }

        public bool LockedByEditor { get; private set; }

        public UnitsPool GetUnitsPool()
        {
            return _unitsPool;
        }

        public void SetUnits(Character participant, System.Collections.Generic.IList<UnitEntry> units)
        {
            SquadOwner = participant;
            Units = units;
        }

        public void SetCallbacks(Action<int> onPlace, Action<int> onMove, Action onRemove)
        {
            OnPlaceAction = onPlace;
            OnMoveAction = onMove;
            OnRemoveAction = onRemove;
        }

        /// <summary>
        /// Empty takes priority over the edit flag: with no units the slot is Empty even when
        /// ForEdit is set. Otherwise ForEdit gives Editable, and anything else gives Filled.
        /// </summary>
        public ClanWarSquadsCarousel.ClanWarSquadCarouselItemType GetItemType()
        {
            if (Units == null)
            {
                return ClanWarSquadsCarousel.ClanWarSquadCarouselItemType.Empty;
            }

            if (ForEdit)
            {
                return ClanWarSquadsCarousel.ClanWarSquadCarouselItemType.Editable;
            }

            return ClanWarSquadsCarousel.ClanWarSquadCarouselItemType.Filled;
        }

        public string GetGameObjectName()
        {
            // Slot index 3 gives ClanWarSquadSlot_3. The cell applies this name to its game object
            // in Init.
            return "ClanWarSquadSlot_" + SlotIndex;
        }

        public int MaxUnitCount { get; private set; }

        public bool SquadWasPlaced { get; private set; }

        public void SetEditCallbacks(Action<int> onReplaceSquads, Action<int> onExtractSquad,
            Action<int> onChangeSlotIndex, Action<int> onOkReplace, Action onCancelReplace)
        {
            OnReplaceAction = onReplaceSquads;
            OnExtractAction = onExtractSquad;
            ChangeSlotIndex = onChangeSlotIndex;
            OkReplace = onOkReplace;
            CancelReplace = onCancelReplace;
        }

        /// <summary>
        /// Only the index changes. Callbacks receive the new value the next time a view passes
        /// SlotIndex to them.
        /// </summary>
        public void SetSlotIndex(int value)
        {
            SlotIndex = value;
        }
    }
}
