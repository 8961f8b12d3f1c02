/*
 * Shows a placed squad: the owner's name, the squad power and one slot per unit, with slot objects
 * kept in a stack and reused across refreshes. The remove tooltip button appears only for the
 * local player's own squad while the clan war is unfinished. A unit click opens one reused unit
 * info dialog that lists the whole squad. The dialog is hidden when this view is disabled or
 * destroyed, so it doesn't outlive a recycled cell.
 */
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.ClanWars.Components;
using Sh.Units;
using Sh.Units.Power;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    public class ClanWarSquadItemPlaced : ClanWarSquadCarouselItemContent
    {
        [SerializeField] ClanWarSquadUnitSlot _slotPrefab;
        [SerializeField] Text _characterNick;
        [SerializeField] Text _powerValue;
        [SerializeField] RectTransform _slotsLayout;
        [SerializeField] RectTransform _tooltipButton;

        IClanWarSquadCarouselItemInfo _info;
        UnitInfoDialog _unitInfoDialog;
        readonly IList<ClanWarSquadUnitSlot> _slots = new List<ClanWarSquadUnitSlot>();
        /// <summary>
        /// Idle slots waiting for reuse. They stay parented under the layout but inactive.
        /// </summary>
        readonly System.Collections.Generic.Stack<ClanWarSquadUnitSlot> _slotsPull = new System.Collections.Generic.Stack<ClanWarSquadUnitSlot>();

        public override ClanWarSquadsCarousel.ClanWarSquadCarouselItemType GetItemType()
        {
            return ClanWarSquadsCarousel.ClanWarSquadCarouselItemType.Filled;
        }

        public override void Refresh(IClanWarSquadCarouselItemInfo info)
        {
            _info = info;
            _characterNick.text = info.SquadOwner.Name;
            _powerValue.text = StringUtils.FormatInt(PowerHelper.FromSquad(info.Units));
            RefreshSlots();
            _tooltipButton.gameObject.SetActive(_info.SquadOwner.Id == Game.Id && !_info.IsFinishedClanWar);
        }

        protected void OnDestroy()
        {
            ClearUnitInfo();
        }

        void ClearUnitInfo()
        {
            if (_unitInfoDialog != null)
            {
                _unitInfoDialog.Hide(true);
                _unitInfoDialog = null;
            }
        }

        void OnDisable()
        {
            ClearUnitInfo();
        }

        public override void SetReplaceContentVisible(bool replaceContentVisible)
        {
        }

        void RefreshSlots()
        {
            // Pushing from the last slot down leaves the first slot on top, so pops hand slots
            // back in their previous order. Slots A, B, C are pushed as C, B, A and popped as A,
            // B, C.
            for (int i = _slots.Count - 1; i >= 0; i--)
            {
                _slots[i].gameObject.SetActive(false);
                _slotsPull.Push(_slots[i]);
            }

            _slots.Clear();

            foreach (var unit in _info.Units)
            {
                ClanWarSquadUnitSlot slot;
                if (_slotsPull.Count > 0)
                {
                    slot = _slotsPull.Pop();
                }
                else
                {
                    // A slot is only created when the stack is empty, so the pool grows to the
                    // largest squad shown and this class never shrinks it.
                    slot = Instantiate(_slotPrefab);
                }

                slot.gameObject.SetActive(true);
                slot.Init(unit, OnUnitClicked, _info.SquadOwner.Id, _info.GetUnitsPool());
                // Reparenting with false keeps layout-local values. Popped slots are already under
                // _slotsLayout.
                slot.transform.SetParent(_slotsLayout, false);
                _slots.Add(slot);
            }
        }

        void OnUnitClicked(Unit unit)
        {
            if (_unitInfoDialog == null)
            {
                _unitInfoDialog = Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>();
            }

            var units = new List<Unit>();

            foreach (var u in _info.Units)
            {
                units.Add(_info.GetUnitsPool().GetUnitOrCreateFor(u, _info.SquadOwner.Id, true));
            }

            _unitInfoDialog.InitOnlyView(unit, false, units);
        }

        public void OnTooltipButtonClicked()
        {
            // The tooltip gets only the remove callback, which is null if SetCallbacks was never
            // called on the info.
            var tooltip = Main.Instance.GuiManager.ShowTooltip<ClanWarSquadPlacedTooltip>(GetComponentInParent<GuiBase>(), _tooltipButton.position);
            tooltip.Init(_info.OnRemoveAction);
        }
    }
}
