/*
 * Shows a squad slot in edit mode: the owner's name, the squad power from PowerHelper and a
 * freshly rebuilt row of unit slots. A unit click opens a single reused unit info dialog that
 * lists the whole squad and is closed when this view is destroyed. The menu button opens an edit
 * tooltip that carries the slot's extract and replace actions. The menu button is hidden while the
 * parent cell shows its replace overlay.
 */
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.ClanWars.Components;
using Sh.Units;
using Sh.Units.Power;

using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Object = UnityEngine.Object;

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    public class ClanWarSquadItemEditable : ClanWarSquadCarouselItemContent
    {
        [SerializeField] ClanWarSquadUnitSlot _slotPrefab;
        [SerializeField] Text _characterNick;
        [SerializeField] Text _powerValue;
        [SerializeField] RectTransform _slotsLayout;
        [SerializeField] RectTransform _tooltipButton;

        IClanWarSquadCarouselItemInfo _info;
        UnitInfoDialog _unitInfoDialog;

        protected void OnDestroy()
        {
            if (_unitInfoDialog != null)
            {
                _unitInfoDialog.Hide(true);
                _unitInfoDialog = null;
            }
        }

        public override ClanWarSquadsCarousel.ClanWarSquadCarouselItemType GetItemType()
        {
            return ClanWarSquadsCarousel.ClanWarSquadCarouselItemType.Editable;
        }

        public override void Refresh(IClanWarSquadCarouselItemInfo info)
        {
            _info = info;
            _characterNick.text = info.SquadOwner.Name;
            _powerValue.text = StringUtils.FormatInt(PowerHelper.FromSquad(info.Units));
            RefreshSlots();
            _tooltipButton.gameObject.SetActive(true);
        }

        public override void SetReplaceContentVisible(bool replaceContentVisible)
        {
            _tooltipButton.gameObject.SetActive(!replaceContentVisible);
        }

        void RefreshSlots()
        {
            // Each child is detached before Destroy because Destroy is deferred to frame end.
            // Without SetParent(null), childCount would never drop and this loop would not end.
            while (_slotsLayout.childCount > 0)
            {
                Transform child = _slotsLayout.GetChild(0);
                child.SetParent(null);
                Destroy(child.gameObject);
            }

            foreach (var unit in _info.Units)
            {
                // Init runs before parenting. SetParent with false keeps the slot's local layout
                // values rather than its world position.
                var slot = Object.Instantiate(_slotPrefab);
                slot.Init(unit, OnUnitClicked, _info.SquadOwner.Id, _info.GetUnitsPool());
                slot.transform.SetParent(_slotsLayout, false);
            }
        }

        List<Unit> CreateUnits()
        {
            var units = new List<Unit>();

            foreach (var unit in _info.Units)
            {
                units.Add(_info.GetUnitsPool().GetUnitOrCreateFor(unit, _info.SquadOwner.Id, true));
            }

            return units;
        }

        void OnUnitClicked(Unit unit)
        {
            if (_unitInfoDialog == null)
            {
                _unitInfoDialog = Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>();
            }

            _unitInfoDialog.InitOnlyView(unit, false, CreateUnits());
        }

        public void OnMenuButtonClicked()
        {
            // The tooltip is anchored at the menu button's position under the enclosing GuiBase.
            // It receives the slot index and the extract and replace callbacks, which are null if
            // SetEditCallbacks was never called.
            var tooltip = Main.Instance.GuiManager
                .ShowTooltip<ClanWarSquadEditTooltip>(
                    GetComponentInParent<GuiBase>(), _tooltipButton.transform.position);

            tooltip.Init(_info.SlotIndex, _info.OnExtractAction, _info.OnReplaceAction);
        }
    }
}
