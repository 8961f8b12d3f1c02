/*
 * Builds the trophy room from the trophy catalogue merged with the player's own trophies, and
 * draws the pedestal slots from the trophy manager. Init rebuilds the list and the Id-keyed lookup
 * that RefreshSlots and slot clicks read. It then hooks the slot clicks and the manager's
 * PedestalChanged event. Placing a trophy takes two steps: TrySetTrophyToPlacement stores the
 * chosen trophy, and the next click on an unlocked slot asks the manager to put it there.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Trophy;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Trophy
{
    /// <summary>
    /// The trophy room screen: the pedestal slots and the list of all trophies (the player's first,
    /// in TrophyData order). A trophy chosen for placement goes to the next open slot clicked; a
    /// locked slot tells how to open it, a filled one shows its trophy.
    /// </summary>
    public class TrophiesDialog : BaseDialog
    {
        [SerializeField] private TrophySlot[] _slots;
        [SerializeField] private RectTransform _listContent;
        [SerializeField] private TrophiesCarouselItem _itemPrefab;

        /// <summary>
        /// Listed trophies by Id. A pedestal whose trophy is not here, such as a hidden trophy that
        /// is still locked, is drawn with null data.
        /// </summary>
        private readonly Dictionary<int, TrophyData> _trophies = new Dictionary<int, TrophyData>();
        private TrophyData _trophyToPlace;

        private static TrophyManager Manager
        {
            get { return Game.Instance.Location.TrophyManager; }
        }

        public void Init()
        {
            _trophies.Clear();
            foreach (Transform child in _listContent)
            {
                Destroy(child.gameObject);
            }

            // Each catalogue trophy is paired with the player's entry, or with null when none
            // exists. Hidden trophies that are still locked are dropped, and the rest are sorted
            // by TrophyData's own comparison.
            var all = DataHelper.Trophy.GetAllTrophies()
                .Select(t =>
                {
                    PlayerTrophy playerTrophy;
                    Manager.Trophies.TryGetValue(t.Id, out playerTrophy);
                    return new TrophyData(t, playerTrophy);
                })
                .Where(d => !(d.IsHidden && d.State == TrophyData.TrophyDataState.Locked))
                .OrderBy(d => d)
                .ToList();

            foreach (var data in all)
            {
                _trophies[data.Id] = data;
                var item = Instantiate(_itemPrefab, _listContent, false);
                item.InitForProfile(data, OnTrophyClick);
            }

            foreach (var slot in _slots)
            {
                // Removing before adding keeps exactly one handler per slot when Init runs again.
                slot.OnClickBySlot -= OnSlotClick;
                slot.OnClickBySlot += OnSlotClick;
            }

            // The same applies to the manager event, which is unhooked again in OnDestroy.
            Manager.PedestalChanged -= RefreshSlots;
            Manager.PedestalChanged += RefreshSlots;
            RefreshSlots();
        }

        private void OnDestroy()
        {
            // The manager is reached through Game.Instance.Location, which may already be gone
            // when the dialog is destroyed.
            if (Game.Instance != null && Game.Instance.Location != null)
            {
                Manager.PedestalChanged -= RefreshSlots;
            }
        }

        private void RefreshSlots()
        {
            foreach (var slot in _slots)
            {
                TrophyPedestal pedestal;
                // A slot with no pedestal record gets a pedestal with its own id, no trophy id and
                // false.
                if (!Manager.Pedestals.TryGetValue(slot.SlotId, out pedestal))
                {
                    pedestal = new TrophyPedestal(slot.SlotId, null, false);
                }

                TrophyData data = null;
                if (pedestal.TrophyId != null)
                {
                    _trophies.TryGetValue(pedestal.TrophyId.Value, out data);
                }

                slot.Init(pedestal, data);
            }
        }

        private void OnTrophyClick(TrophyData data)
        {
            // A locked trophy opens the info dialog. One the player has opens the tooltip, which
            // gets this dialog as its owner.
            if (data.State == TrophyData.TrophyDataState.Locked)
            {
                ShowTrophyInfo(data);
                return;
            }

            var tooltip = Main.Instance.GuiManager.ShowTooltip<TrophyInfoTooltip>(this, Vector3.zero);
            tooltip.Init(data, this, null);
        }

        /// <summary>
        /// Only a trophy the player has can be placed; it waits for an open slot to be clicked.
        /// </summary>
        public void TrySetTrophyToPlacement(TrophyData data)
        {
            // Choosing a locked trophy also clears any earlier choice.
            _trophyToPlace = data.State == TrophyData.TrophyDataState.Locked ? null : data;
        }

        public void ShowTrophyInfo(TrophyData data)
        {
            Main.Instance.GuiManager.ShowDialog<TrophyInfoDialog>().Init(data, true, this);
        }

        private void OnSlotClick(TrophySlot slot)
        {
            // A locked slot only explains how to open it, even when a trophy is waiting to be
            // placed.
            if (!slot.IsUnlock)
            {
                Main.Instance.GuiManager.ShowTooltip<TrophyPlacementTooltip>(this, slot.transform.position).Init(slot.SlotId);
                return;
            }

            if (_trophyToPlace != null)
            {
                // The choice is used once and then cleared. The slot's emptiness is not checked
                // here.
                Manager.PutTrophyOnPedestal(_trophyToPlace.Id, slot.SlotId);
                _trophyToPlace = null;
                return;
            }

            TrophyData data;
            // With nothing to place, a filled slot shows its trophy's info.
            if (!slot.IsEmpty && _trophies.TryGetValue(slot.TrophyId, out data))
            {
                ShowTrophyInfo(data);
            }
        }
    }
}
