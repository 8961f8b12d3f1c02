
/*
 * Shows an unoccupied squad slot as a row of placeholder images, one per allowed unit, with either
 * a place button or a move button. Both buttons look greyed out when restrictions fail, another
 * editor holds the lock, or the player can't take part. The click handlers recheck those same
 * three conditions and show a red message for the first one that fails. Otherwise they call the
 * place or move callback with this slot's index.
 */
using UnityEngine;

// ReSharper disable RedundantBoolCompare

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    public class ClanWarSquadItemEmpty : ClanWarSquadCarouselItemContent
    {
        [SerializeField] GameObject _slotImage;
        [SerializeField] RectTransform _slotsContainer;
        [SerializeField] RectTransform _placeSquadButton;
        [SerializeField] RectTransform _moveSquadButton;

        IClanWarSquadCarouselItemInfo _info;

        public override ClanWarSquadsCarousel.ClanWarSquadCarouselItemType GetItemType()
        {
            return ClanWarSquadsCarousel.ClanWarSquadCarouselItemType.Empty;
        }

        public override void Refresh(IClanWarSquadCarouselItemInfo info)
        {
            _info = info;
            RefreshSlots();
            RefreshButtons();
        }

        public override void SetReplaceContentVisible(bool replaceContentVisible)
        {
        }

        void RefreshButtons()
        {
            // In edit mode neither button shows. Otherwise a slot whose squad was already placed
            // shows Move, and one whose squad wasn't shows Place.
            _placeSquadButton.gameObject.SetActive(!_info.SquadWasPlaced && !_info.ForEdit);
            _moveSquadButton.gameObject.SetActive(_info.SquadWasPlaced && !_info.ForEdit);
            // The flag is true when the slot is blocked, so desaturation is enabled exactly then.
            // For example, restrictions passed, not locked and able to participate gives false,
            // which is a normal-looking button.
            Desaturation.SetEnabled(_placeSquadButton.gameObject, !_info.RestrictionsPassed || _info.LockedByEditor || !_info.CanParticipateInClanWar);
            Desaturation.SetEnabled(_moveSquadButton.gameObject, !_info.RestrictionsPassed || _info.LockedByEditor || !_info.CanParticipateInClanWar);
        }

        void RefreshSlots()
        {
            while (_slotsContainer.childCount > 0)
            {
                Transform child = _slotsContainer.GetChild(0);
                child.SetParent(null);
                Destroy(child.gameObject);
            }

            // MaxUnitCount placeholders are built, so 5 gives five images. A count of zero or less
            // leaves the container empty.
            for (var i = 0; i < _info.MaxUnitCount; i++)
            {
                GameObject slot = Instantiate(_slotImage);
                slot.transform.SetParent(_slotsContainer, false);
                // Activated explicitly so every copy shows even if the template object is
                // inactive.
                slot.gameObject.SetActive(true);
            }
        }

        public void OnPlaceSquadClicked()
        {
            // The checks run in this order, so a player who can't participate sees only that
            // message even if restrictions also fail.
            if (_info.CanParticipateInClanWar == false)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanWarPoint.CantParticipate"), Color.red);
                return;
            }
            if (_info.RestrictionsPassed == false)
            {
                Main.Instance.GuiManager.ShowMessage(
                    Localization.Get("LID.ClanWarPoint.PlaceSquad.RestrictionsNotPassed"), Color.red);
                return;
            }

            if (_info.LockedByEditor)
            {
                Main.Instance.GuiManager.ShowMessage(
                    Localization.Get("LID.ClanWar.MapUi.IsEditedByDesc"), Color.red);
                return;
            }

            // The callback is optional. With none set, a click that passes every check does
            // nothing.
            if (_info.OnPlaceAction != null)
            {
                _info.OnPlaceAction(_info.SlotIndex);
            }
        }

        public void OnMoveSquadClicked()
        {
            if (!_info.CanParticipateInClanWar)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanWarPoint.CantParticipate"), Color.red);
                return;
            }
            if (_info.RestrictionsPassed == false)
            {
                Main.Instance.GuiManager.ShowMessage(
                    Localization.Get("LID.ClanWarPoint.PlaceSquad.RestrictionsNotPassed"), Color.red);
                return;
            }

            if (_info.LockedByEditor)
            {
                Main.Instance.GuiManager.ShowMessage(
                    Localization.Get("LID.ClanWar.MapUi.IsEditedByDesc"), Color.red);
                return;
            }

            if (_info.OnMoveAction != null)
            {
                _info.OnMoveAction(_info.SlotIndex);
            }
        }
    }
}
