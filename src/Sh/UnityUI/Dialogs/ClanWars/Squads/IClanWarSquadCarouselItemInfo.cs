/*
 * Describes one squad slot for the clan war squads carousel: its units, index and owner, flags for
 * editing, placement and replace mode, and the callbacks of its actions, most of which take an
 * int.
 */
using System;
using Sh.ServerInteraction;

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    /// <summary>
    /// What a squad slot of a clan war point shows and what its buttons call.
    /// </summary>
    public interface IClanWarSquadCarouselItemInfo
    {
        System.Collections.Generic.IList<UnitEntry> Units { get; }
        int SlotIndex { get; }
        Action<int> OnPlaceAction { get; }
        Action<int> OnMoveAction { get; }
        Action<int> OnReplaceAction { get; }
        Action<int> OnExtractAction { get; }
        Character SquadOwner { get; }
        bool RestrictionsPassed { get; }
        bool ForEdit { get; }
        Action OnShowReplaceContent { get; set; }
        bool CanParticipateInClanWar { get; }
        Action OnRemoveAction { get; }
        bool IsFinishedClanWar { get; }
        bool ShowReplaceContent { get; set; }
        bool LockedByEditor { get; }
        int MaxUnitCount { get; }
        bool SquadWasPlaced { get; }
        UnitsPool GetUnitsPool();
        ClanWarSquadsCarousel.ClanWarSquadCarouselItemType GetItemType();
        string GetGameObjectName();
        /// <summary>
        /// Through this interface, SetSlotIndex is the only way to change SlotIndex, which itself
        /// has no setter.
        /// </summary>
        void SetSlotIndex(int value);
    }
}
