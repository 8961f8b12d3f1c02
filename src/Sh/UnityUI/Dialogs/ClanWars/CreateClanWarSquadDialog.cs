/*
 * Lets the player assemble a clan war squad by dragging units into a fixed number of slots, then
 * passes the chosen unit ids to a create or replace callback. Init stores the callbacks and flags,
 * finds the barracks room, builds the slots through RefreshUnits, sets up the buttons and price,
 * and subscribes to resource changes. The slot list holds the squad state: GetUnits reads the
 * filled slots, and the power label, button desaturation and the submitted id list all come from
 * it. Each slot gets OnSlotDropped as its drop handler and RefreshUnits as its refresh action, so
 * a slot change rebuilds the whole squad view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Checkers;
using Sh.Clans.ClanWars.Restrictions;
using Sh.LocationState;
using Sh.Rooms;
using Sh.Settings;
using Sh.UI;
using Sh.Units;
using Sh.Units.Power;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.ProgressBars;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.ClanWars
{
    public class CreateClanWarSquadDialog : BaseDialog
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
        private PriceView _price;
        [SerializeField]
        private RectTransform _placeButton;
        [SerializeField]
        private RectTransform _replaceButton;
        [SerializeField]
        private RectTransform _resourcesBack;
        [SerializeField]
        private ResourceProgressBar _diamonds;
        [SerializeField]
        private ResourceProgressBar _food;
        [SerializeField]
        private RectTransform _powerInfoButton;

        private RoomBase _room;
        /// <summary>
        /// Slot components under _slotsContainer, in display order; RecreateUnits discards and
        /// rebuilds them on every refresh.
        /// </summary>
        private List<TourneySquadWarriorSlot> _slots;
        private Action<IList<int>> _createAction;
        private Action<IList<int>> _replaceAction;
        /// <summary>
        /// Cached by InitPrice and charged in OnSendSquadClicked; only set when _needPay is true.
        /// </summary>
        private int _foodPrice;
        private bool _needPay;
        /// <summary>
        /// Chooses between the place and replace buttons, and OnReplaceClicked refuses to run when
        /// this is false.
        /// </summary>
        private bool _squadOnMap;
        private int _maxUnitInSquad;
        private ClanWarPointRestrictionsCollection _restrictions;

        /// <summary>
        /// Updates the bar for the changed resource and ignores every other type; a missing entry
        /// reads as 0. The diamond bar gets the current value as both arguments (250 diamonds gives
        /// 250 of 250), while the food bar uses the owner's stored maximum.
        /// </summary>
        private void OnResourcesChanged(ResourceType resource)
        {
            if (resource == ResourceType.DIAMOND)
            {
                int val = Game.Instance.Location.LocationOwnerResources.Current.Opt(resource, 0);
                _diamonds.SetProgress(val, val);
            }
            if (resource == ResourceType.FOOD)
            {
                int val = Game.Instance.Location.LocationOwnerResources.Current.Opt(resource, 0);
                int max = (Game.Instance.Location.LocationOwnerResources.Max).Opt(resource, 0);
                _food.SetProgress(max, val);
            }
        }

        /// <summary>
        /// Must run before any slot interaction, since _slots and _room are created here. The
        /// location check only logs an error and setup continues regardless.
        /// </summary>
        public void Init(Action<IList<int>> createAction, Action<IList<int>> replaceAction, int maxUnits, bool needPay, bool squadOnMap
            , ClanWarPointRestrictionsCollection restrictions)
        {
            if (!Game.IsOurNormalLocation())
            {
                Logger.Error("CreateTourneySquadDialog not our location");
            }
            _restrictions = restrictions;
            _createAction = createAction;
            _replaceAction = replaceAction;
            _maxUnitInSquad = maxUnits;
            _needPay = needPay;
            _squadOnMap = squadOnMap;
            // The barracks workers become the default squad when no slot holds a surviving unit.
            _room = Game.Instance.Location.Rooms.GetRoomByType(Sh.Settings.Room.Types.Type.BARRACKS);
            _slots = new List<TourneySquadWarriorSlot>();
            // RefreshUnits reads _restrictions, _room and _slots, so it has to come after the
            // assignments above.
            RefreshUnits();
            InitButtons();
            SetResources();
        }

        private void SetResources()
        {
            // Subscribes only in our own location, which matches the guarded unsubscribe in
            // OnDestroy; both bars are then filled once right away.
            if (Game.IsOurNormalLocation())
            {
                Game.Instance.Location.LocationOwnerResources.OnResourceChanged += OnResourcesChanged;
            }
            OnResourcesChanged(ResourceType.DIAMOND);
            OnResourcesChanged(ResourceType.FOOD);
            // With payment the resources backdrop is shown; without it only the food bar is hidden
            // and the diamond bar stays visible.
            if (_needPay)
            {
                (_resourcesBack).gameObject.SetActive(true);
            }
            else
            {
                (_food).gameObject.SetActive(false);
            }
        }

        private void InitButtons()
        {
            (_placeButton).gameObject.SetActive(!_squadOnMap);
            (_replaceButton).gameObject.SetActive(_squadOnMap);

            if (_needPay)
            {
                InitPrice();
            }
            else
            {
                (_price).gameObject.SetActive(false);
            }
        }

        private void InitPrice()
        {
            // The food cost depends on the owner's throne room grade.
            _foodPrice = DataHelper.ClanWars.GetPriceForThroneLevel(Main.Instance.Session.Owner.ThroneRoomGrade);
            _price.Init(ResourceType.FOOD, _foodPrice, true, true, true);
        }

        /// <summary>
        /// Slots are rebuilt first so that power and button state are computed from the new slot
        /// contents.
        /// </summary>
        private void RefreshUnits()
        {
            RecreateUnits();
            RefreshPower();
            _units.Refresh();
            _units.SetPreferredStat(UnitStat.FIGHTER);
            DesaturateButtons();
        }

        /// <summary>
        /// Both buttons look disabled while no slot is filled; their click handlers also return
        /// early in that case.
        /// </summary>
        private void DesaturateButtons()
        {
            int count = GetUnits().Count;
            Desaturation.SetDesaturated(_placeButton.gameObject, count == 0);
            Desaturation.SetDesaturated(_replaceButton.gameObject, count == 0);
        }

        /// <summary>
        /// Keeps the units from the current slots that still exist in the location and falls back
        /// to all barracks workers if none remain, then drops units that fail the restrictions.
        /// Example: slots hold A, B and C and B has left the location, so A and C stay; if C then
        /// fails the restrictions, the slots show A followed by empty slots.
        /// </summary>
        private void RecreateUnits()
        {
            IList<Unit> units = GetUnits();
            for (int index = 0; index < units.Count; index++)
            {
                if (!Game.Instance.Location.Units.Contains(units[index]))
                {
                    units.RemoveAt(index);
                    // Steps back so that the element shifted into this index is also checked.
                    index--;
                }
            }
            if (units.Count == 0)
            {
                // The first call always lands here because _slots starts empty.
                units = _room.GetWorkers().ToList();
            }
            for (int index = 0; index < units.Count; index++)
            {
                if (!_restrictions.CheckForUnit(units[index]))
                {
                    units.RemoveAt(index);
                    index--;
                }
            }
            _slots.Clear();
            // Old slot objects are destroyed and new ones are instantiated, so no slot state
            // carries over between refreshes.
            _slotsContainer.DestroyChildren();
            for (int i = 0; i < _maxUnitInSquad; i++)
            {
                TourneySquadWarriorSlot newSlot = Instantiate(_slotPrefab);
                newSlot.SetDraggable(false);
                newSlot.SetDropAction(OnSlotDropped);
                // Units beyond _maxUnitInSquad get no slot; with 8 workers and 5 slots, the first
                // 5 are shown.
                if (i < units.Count)
                {
                    newSlot.InitWithUnit(units[i]);
                    newSlot.SetSquadUnits(units);
                }
                else
                {
                    newSlot.InitEmpty();
                }
                newSlot.SetRefreshAction(RefreshUnits);
                _slots.Add(newSlot);
                newSlot.transform.SetParent(_slotsContainer.transform, false);
            }
        }

        /// <summary>
        /// Returns false to reject the drop when either side is not the expected slot type, the
        /// unit is already in a slot, the unit is pregnant (a message is shown), or the
        /// restrictions reject it (they show their own notification). On success the target slot
        /// takes the unit and replaces any previous one, and every filled slot receives the updated
        /// unit list before power and buttons refresh.
        /// </summary>
        private bool OnSlotDropped(DragItemBase draggedSlot, DragItemBase interractedSlot)
        {
            UnitSlot dragged = draggedSlot as UnitSlot;
            TourneySquadWarriorSlot interracted = interractedSlot as TourneySquadWarriorSlot;
            if (dragged == null || interracted == null)
            {
                Logger.Error("CreateTourneySquadDialog.OnSlotDropped no dragged or interacted");
                return false;
            }
            if (AlreadyInSquad(dragged.GetUnit()))
            {
                return false;
            }
            if (dragged.GetUnit().IsPregnant())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Window.CreateTourneySquad.PregnantForbidden"), Color.red);
                return false;
            }
            if (!_restrictions.CheckAndShowNotificationForUnit(dragged.GetUnit()))
            {
                return false;
            }
            interracted.InitWithUnit(dragged.GetUnit());
            IList<Unit> units = GetUnits();
            foreach (TourneySquadWarriorSlot slot in _slots)
            {
                if (slot.IsEmpty())
                {
                    continue;
                }
                slot.SetSquadUnits(units);
            }
            RefreshPower();
            DesaturateButtons();
            return true;
        }

        private bool AlreadyInSquad(Unit unit)
        {
            // Matches by unit Id, so the same unit cannot occupy two slots.
            return _slots.Any(item => !item.IsEmpty() && item.GetUnit().Id == unit.Id);
        }

        private void RefreshPower()
        {
            IList<Unit> units = GetUnits();
            // Squad power is the sum of each unit's power: units of 120 and 80 show 200, and an
            // empty squad shows 0.
            int val = units.ToList().Sum(unit => PowerHelper.FromUnit(unit, false));
            _powerValue.text = StringUtils.FormatInt(val);
        }

        private IList<Unit> GetUnits()
        {
            // Follows slot order, which is also the order of the ids sent to the callbacks.
            return _slots.FindAll(item => !item.IsEmpty()).ToList().Select(item => item.GetUnit()).ToList();
        }

        /// <summary>
        /// Does nothing for an empty squad. When payment is needed, the food check shows a dialog
        /// on shortage and receives this method as its retry action; on success the cost is
        /// subtracted locally before the create callback runs.
        /// </summary>
        public void OnSendSquadClicked()
        {
            if (GetUnits().Count == 0)
            {
                return;
            }
            if (_needPay)
            {
                ResourcesCollection price = new ResourcesCollection(ResourceType.FOOD, _foodPrice);
                if (!ComplexChecker.CheckAndShowDialog(CheckerCaseFactory.CreateForHasEnoughResources(price, null), OnSendSquadClicked))
                {
                    return;
                }
                // Invert turns the cost into a negative delta, so 300 food becomes -300.
                Game.Instance.Location.OurResources.DeltaResources(price.Invert());
                if (_createAction == null)
                {
                    return;
                }
            }
            _createAction(GetUnits().Select(item => item.Id).ToList());
            Hide(false);
        }

        public void OnCancelClicked()
        {
            Hide(false);
        }

        /// <summary>
        /// Sends the same id list as creation, but only when the squad is already on the map; the
        /// dialog closes only if a replace callback was given.
        /// </summary>
        public void OnReplaceClicked()
        {
            if (GetUnits().Count == 0)
            {
                return;
            }
            if (!_squadOnMap)
            {
                Logger.Error("Cant replace squad cause squad was not placed");
                return;
            }
            if (_replaceAction != null)
            {
                _replaceAction(GetUnits().Select(item => item.Id).ToList());
                Hide(false);
            }
        }

        public void OnPowerButtonClicked()
        {
            // The tooltip is anchored at the power info button.
            SimpleTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(this, _powerInfoButton.position);
            tooltip.Init(Localization.Get("LID.SquadPowerHint"), SimpleTooltip.ArrowPointing.Left);
        }

        protected void OnDestroy()
        {
            if (Game.IsOurNormalLocation())
            {
                Game.Instance.Location.LocationOwnerResources.OnResourceChanged -= OnResourcesChanged;
            }
        }

        /// <summary>
        /// Closes all active dialogs, this one included, and switches the location to the shop's
        /// diamond category.
        /// </summary>
        public void OnAddDiamondClick()
        {
            Main.Instance.GuiManager.CloseActiveDialogs();
            Game.Instance.Location.SetState(new MainStateShop(CategoryType.DIAMOND_CATEGORY));
        }
    }
}
