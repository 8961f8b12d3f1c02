/*
 * Lets the player fill a squad of slots, one slot per barracks worker place, by dropping unit
 * slots onto them, then passes the chosen unit ids to a callback. Init stores the callback, finds
 * the barracks room and builds the slots through RefreshUnits. Each slot's refresh action calls
 * RefreshUnits again, which rebuilds every slot from the units it held. Units no longer on the
 * location are dropped, and the barracks workers fill in when none are left. OnSlotDropped accepts
 * or rejects a drop, then updates each filled slot's squad list and the total power. Sending needs
 * every slot filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh;
using Sh.Settings;
using Sh.Units;
using Sh.Units.Power;
using Sh.UI;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.Tourney
{
    public class CreateTourneySquadDialog : BaseDialog
    {
        [SerializeField]
        private PageControlUnits _units;
        [SerializeField]
        private TourneySquadWarriorSlot _slotPrefab;
        [SerializeField]
        private RectTransform _slotsContainer;
        [SerializeField]
        private Text _powerValue;
        [SerializeField]
        private RectTransform _powerInfoButton;
        
        /// <summary>
        /// Barracks room: its MaxWorkers sets how many slots exist, and its workers fill the squad
        /// when no slot holds a unit.
        /// </summary>
        private Rooms.RoomBase _room;
        /// <summary>
        /// Slots in display order, empty and filled alike; GetUnits reads the squad back from this
        /// list, so it must exist before RefreshUnits runs.
        /// </summary>
        private List<TourneySquadWarriorSlot> _slots;
        /// <summary>
        /// When null, OnSendSquadClicked neither sends nor hides the dialog.
        /// </summary>
        private Action<IList<int>> _createAction;

        public void Init(Action<IList<int>> createAction)
        {
            if (!Game.IsOurNormalLocation())
            {
                // Only logged; initialization goes on regardless.
                Logger.Error("CreateTourneySquadDialog not our location");
            }
            _createAction = createAction;
            _room = Game.Instance.Location.Rooms.GetRoomByType(Settings.Room.Types.Type.BARRACKS);
            _slots = new List<TourneySquadWarriorSlot>();
            RefreshUnits();
        }

        /// <summary>
        /// Slots are rebuilt first, because RefreshPower sums the units read from the new slots.
        /// </summary>
        private void RefreshUnits()
        {
            RecreateUnits();
            RefreshPower();
            _units.Refresh();
            _units.SetPreferredStat(UnitStat.FIGHTER);
        }
        
        private void RecreateUnits()
        {
            // On the first call from Init the slot list is empty, so this list is empty and the
            // barracks workers are used. The index steps back after each RemoveAt so the next unit
            // is not skipped. Example: with [A, B, C] where B has left the location, B is removed
            // at i = 1, i returns to 0, and the loop goes on to check C at 1.
            IList<Unit> ourWarriors = GetUnits();
            var actualWarriors = Game.Instance.Location.Units;
            for (int i = 0; i < ourWarriors.Count; i++)
            {
                if (!actualWarriors.Contains(ourWarriors[i]))
                {
                    ourWarriors.RemoveAt(i);
                    i--;
                }
            }
            if(ourWarriors.Count == 0)
                ourWarriors = _room.GetWorkers().ToList();
            
            // All old slot objects are destroyed and recreated. Units beyond MaxWorkers get no
            // slot; with MaxWorkers 5 and 3 units, slots 0 to 2 are filled and slots 3 and 4 are
            // empty.
            _slots.Clear();
            UIUtils.DestroyChildren(_slotsContainer.transform);
            for (int i = 0; i < _room.Room.MaxWorkers; i++)
            {
                TourneySquadWarriorSlot slot = Instantiate(_slotPrefab);
                slot.SetDraggable(false);
                slot.SetDropAction(OnSlotDropped);
                if (i < ourWarriors.Count)
                {
                    slot.InitWithUnit(ourWarriors[i]);
                    slot.SetHpVisible(false);
                    // Every filled slot gets the same list of squad units.
                    slot.SetSquadUnits(ourWarriors);
                }
                else
                {
                    slot.InitEmpty(false, null, null);
                }
                slot.SetRefreshAction(RefreshUnits);
                _slots.Add(slot);
                // Passing false keeps the slot's local layout values instead of its world
                // position.
                slot.transform.SetParent(_slotsContainer.transform, false);
            }
        }
        
        /// <summary>
        /// Returns true only when the drop is accepted. It fails when the dragged item is not a
        /// UnitSlot or the target is not a squad slot.
        /// </summary>
        private bool OnSlotDropped(DragItemBase draggedSlot, DragItemBase interractedSlot)
        {
            UnitSlot unitSlot = draggedSlot as UnitSlot;
            TourneySquadWarriorSlot tourneySlot = interractedSlot as TourneySquadWarriorSlot;
            if (unitSlot == null || tourneySlot == null)
            {
                Logger.Error("CreateTourneySquadDialog.OnSlotDropped no dragged or interacted");
                return false;
            }
            
            // Compared by Id across all filled slots, including the target slot, so a unit already
            // in the squad cannot be placed a second time.
            if (AlreadyInSquad(unitSlot.GetUnit()))
            {
                return false;
            }

            if (unitSlot.GetUnit().IsPregnant())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Window.CreateTourneySquad.PregnantForbidden"), Color.red);
                return false;
            }

            // Replaces any unit the target slot held.
            tourneySlot.InitWithUnit(unitSlot.GetUnit());
            tourneySlot.SetHpVisible(false);
            
            // Read after the drop, so every filled slot's list includes the new unit.
            var warriorsInSquad = GetUnits();
            foreach (var slot in _slots)
            {
                if (slot.IsEmpty())
                    continue;
                slot.SetSquadUnits(warriorsInSquad);
            }
    
            RefreshPower();
            return true;
        }

        private bool AlreadyInSquad(Unit unit)
        {
            return _slots.Any(item => !item.IsEmpty() && item.GetUnit().Id == unit.Id);
        }

        /// <summary>
        /// Sums PowerHelper.FromUnit over filled slots only; an empty squad shows 0.
        /// </summary>
        private void RefreshPower()
        {
            IList<Unit> units = GetUnits();
            int power = units.Sum(unit => PowerHelper.FromUnit(unit, false));
            _powerValue.text = StringUtils.FormatInt(power);
        }

        /// <summary>
        /// Builds a new list on each call, so RecreateUnits can remove items from it without
        /// touching the slots.
        /// </summary>
        private IList<Unit> GetUnits()
        {
            return _slots.Where(item => !item.IsEmpty()).Select(item => item.GetUnit()).ToList();
        }
        
        public void PowerButtonClicked()
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(this, _powerInfoButton.position);
            tooltip.Init(Localization.Get("LID.SquadPowerHint"), SimpleTooltip.ArrowPointing.Left);            
        }

        public void OnSendSquadClicked()
        {
            // Since there are exactly MaxWorkers slots, the squad must be full. The ids are sent
            // in slot order.
            if (_slots.Any(item => item.IsEmpty()))
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Window.CreateTourneySquad.SquadNotFull"));
                return;
            }

            if (_createAction != null)
            {
                _createAction(_slots.Select(item => item.GetUnit().Id).ToList());
                Hide(false);
            }
        }

        public void OnCancelClicked()
        {
            Hide(false);
        }
    }
}
