/*
 * Drives the move mode of one squad card through its carousel item info. Up and down shift
 * SlotIndex within 0 to MaxSlotsCount minus 1, OK passes the current index on, and cancel discards
 * the move.
 */
using Sh.UnityUI.Dialogs.ClanWars.Squads;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.Components
{
    /// <summary>
    /// Overlay of the squad card being moved: up and down swap it with the neighbouring slot,
    /// OK sends the new order and cancel drops it.
    /// </summary>
    public class ClanWarSquadReplaceContent : MonoBehaviour
    {
        [SerializeField] private GameObject _upButton;
        [SerializeField] private GameObject _downButton;

        private ClanWarSquadCarouselItemInfo _info;

        public void Init(IClanWarSquadCarouselItemInfo info)
        {
            // Other implementations of the interface leave _info null, so every click handler
            // below does nothing.
            _info = info as ClanWarSquadCarouselItemInfo;
            if (_info == null)
            {
                return;
            }

            // For example, with four slots, index 0 hides the up button and index 3 hides the down
            // button.
            _upButton.SetActive(_info.SlotIndex > 0);
            _downButton.SetActive(_info.SlotIndex < _info.MaxSlotsCount - 1);
        }

        public void OnUpClick()
        {
            if (_info != null && _info.SlotIndex > 0)
            {
                _info.ChangeSlotIndex(_info.SlotIndex - 1);
            }
        }

        public void OnDownClick()
        {
            if (_info != null && _info.SlotIndex < _info.MaxSlotsCount - 1)
            {
                _info.ChangeSlotIndex(_info.SlotIndex + 1);
            }
        }

        public void OnOkClick()
        {
            if (_info != null)
            {
                _info.OkReplace(_info.SlotIndex);
            }
        }

        public void OnCancelClick()
        {
            if (_info != null)
            {
                _info.CancelReplace();
            }
        }
    }
}
