/*
 * Context button that offers diamonds to finish a unit's training early. Init detaches from the
 * previous unit's events and subscribes to the new unit's train info and its working room's force
 * lock. It then runs OnTrainInfoActualize, which updates the view and restarts a once-per-second
 * loop that refreshes the displayed price. The button shows only while IsTrainingPerformNow holds
 * and is greyed while the room's force is locked by a video. A click either forces training at
 * once when cheap or opens a confirmation dialog.
 */
using System.Collections;
using System.Collections.Generic;
using Sh.Rooms;
using Sh.Rooms.HelpingComponents;
using Sh.Settings;
using Sh.UI;
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.MainScreenComponents
{
    public class UnitTrainSpeedUpButton : MainScreenContextButton
    {
        [SerializeField] private Text _unitName;
        [SerializeField] private Text _unitStat;
        [SerializeField] private Image _unitStatIcon;
        [SerializeField] private PriceView _priceView;

        private Unit _unit;
        private UnitStat _stat;
        /// <summary>
        /// Kept so OnEnable can restart the price loop after the object was inactive, and so
        /// OnTrainInfoActualize can stop it.
        /// </summary>
        private IEnumerator _refreshRoutined;
        private int _lastPrice;

        public void Init(Unit unit, UnitStat stat)
        {
            // Must run before _unit is replaced, since ReleaseHandlers reaches the old
            // subscriptions through _unit.
            ReleaseHandlers();
            _unit = unit;
            _stat = stat;

            InitHandlers();
            OnTrainInfoActualize();
        }

        private void UpdateView()
        {
            // Visibility follows IsTrainingPerformNow; the labels are filled only when it holds.
            if (IsTrainingPerformNow())
                gameObject.SetActive(true);
            else
            {
                gameObject.SetActive(false);
                return;
            }

            _unitName.text = _unit.UnitName;
            if (_unit.TrainInfo.CanForceTrain)
            {
                _unitStatIcon.sprite = Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(_stat);
                _unitStatIcon.SetNativeSize();
                int oldValue = _unit.GetStats().GetBase(_stat).ExactInt();
                // Shows the stat's base value plus the in-room training delta, formatted by
                // StringUtils.FormatInt.
                _unitStat.text = $"{oldValue}+{StringUtils.FormatInt(_unit.TrainInfo.GetUnitTrainDeltaInRoom())}";
            }

            UpdateProgress();
        }

        private void UpdateProgress()
        {
            if (_unit != null)
            {
                int poriceForceDecrease = _unit.TrainInfo.GetForcePrice();
                // PriceView is re-initialised only when the diamond price changes, so the
                // per-second loop mostly does nothing.
                if (_lastPrice != poriceForceDecrease)
                {
                    _lastPrice = poriceForceDecrease;
                    _priceView.Init(ResourceType.DIAMOND, _lastPrice);
                }
            }
        }

        private void InitHandlers()
        {
            // Prevents double subscription when called twice for the same unit.
            ReleaseHandlers();
            TrainUnitInfo trainUnitInfo = _unit != null ? _unit.TrainInfo : null;
            if (trainUnitInfo == null)
                return;
            // ReleaseHandlers finds the room the same way, so unsubscribing reaches the room the
            // unit works in at that moment.
            RoomBase room = _unit.GetWorker().GetCurrentWorkingRoomBase();
            if (room != null)
            {
                TrainingRoomStateHolder roomTraining = room.GetTraining();
                if (roomTraining != null)
                {
                    roomTraining.OnForceLockChanged += OnForceLockChanged;
                    // Sets the greyed look right away instead of waiting for the first lock
                    // change.
                    Desaturation.SetDesaturated(gameObject, ForceLockedByWatchingVideo);
                }
            }

            trainUnitInfo.OnTrainComplete += OnTrainComplete;
            trainUnitInfo.OnTrainInfoActualize += OnTrainInfoActualize;
        }
        
        private void OnForceLockChanged()
        {
            // Unity's overloaded comparison makes this false after destruction, so a late lock
            // event does nothing.
            if (this != null)
                Desaturation.SetDesaturated(gameObject, ForceLockedByWatchingVideo);
        }

        /// <summary>
        /// True only when the unit's current working room has a training state whose force is
        /// locked by watching video; false when there is no unit, room or training state.
        /// </summary>
        private bool ForceLockedByWatchingVideo
        {
            get
            {
                RoomBase room = _unit != null ? _unit.GetWorker().GetCurrentWorkingRoomBase() : null;
                TrainingRoomStateHolder roomTraining = room != null ? room.GetTraining() : null;
                if (roomTraining != null && roomTraining.ForceLockedByWatchingVideo)
                    return true;
                return false;
            }
        }
        
        public void ReleaseHandlers()
        {
            TrainUnitInfo trainUnitInfo = _unit != null ? _unit.TrainInfo : null;
            if (trainUnitInfo == null)
                return;
            RoomBase room = _unit.GetWorker().GetCurrentWorkingRoomBase();
            if (room != null)
            {
                TrainingRoomStateHolder roomTraining = room.GetTraining();
                if (roomTraining != null)
                {
                    roomTraining.OnForceLockChanged -= OnForceLockChanged;
                }
            }
            trainUnitInfo.OnTrainComplete -= OnTrainComplete;
            trainUnitInfo.OnTrainInfoActualize -= OnTrainInfoActualize;
        }

        public void OnClick()
        {
            // A locked force shows a warning and goes no further, even when the price is low.
            if (ForceLockedByWatchingVideo)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.DecreaseTrainingLockedByWatchingAds"), ColorUtils.Warning);
                return;
            }
            if (!IsTrainingPerformNow())
                return;
            int price = GetForcePrice();
            // Prices below the SkipSpendDiamondDialog setting are forced at once, without
            // confirmation.
            if (price < DataHelper.GlobalSettings.SkipSpendDiamondDialog)
            {
                OnForce();
                return;
            }
            BuyForResourceDialog dialog = Main.Instance.GuiManager.ShowDialog<BuyForResourceDialog>();
            // The dialog gets OnForce and OnClick as callbacks; ScheduleUpdatePrice receives
            // IsTrainingPerformNow and a getter for the current diamond price.
            dialog.InitBuyForResource(Localization.Get("LID.Training.Force.Dialog.Title"),
                Localization.Get("LID.Training.Force.Dialog.Description", GetForcePrice()), ResourceType.DIAMOND,
                price, OnForce, OnClick, () => true);
            dialog.ScheduleUpdatePrice(IsTrainingPerformNow, () => new KeyValuePair<ResourceType, int>(ResourceType.DIAMOND, GetForcePrice()), true);
        }

        private int GetForcePrice()
        {
            // Zero when there is no unit.
            return _unit == null ? 0 : _unit.TrainInfo.GetForcePrice();
        }

        private void OnForce()
        {
            if (_unit != null)
                _unit.TrainInfo.DoForceTrain();
        }

        private bool IsTrainingPerformNow()
        {
            // The button shows, and clicks go on, only when there is a unit that can train in its
            // room and can be forced.
            return _unit != null && _unit.TrainInfo.CanTrainUnitInRoom() && _unit.TrainInfo.CanForceTrain;
        }

        private void OnTrainInfoActualize()
        {
            UpdateView();
            // Coroutines are already stopped while the object is inactive, so StopCoroutine runs
            // only when it is active; a fresh loop replaces the old one either way.
            if (_refreshRoutined != null)
            {
                if (gameObject.activeInHierarchy)
                    StopCoroutine(_refreshRoutined);
                _refreshRoutined = null;
            }

            _refreshRoutined = UpdateRoutined();
            // When inactive, the new loop is only stored, and OnEnable starts it.
            if (gameObject.activeInHierarchy)
                StartCoroutine(_refreshRoutined);
        }

        private void OnTrainComplete()
        {
            // Hides the button first; UpdateView inside OnTrainInfoActualize shows it again only
            // if forcing is still possible.
            gameObject.SetActive(false);
            OnTrainInfoActualize();
        }

        private IEnumerator UpdateRoutined()
        {
            // Refreshes the price every second while training can be forced, then updates the view
            // once more, which hides the button once that no longer holds.
            while (IsTrainingPerformNow())
            {
                yield return new WaitForSeconds(1);
                UpdateProgress();
            }

            UpdateView();
        }

        private void OnEnable()
        {
            // A stored loop that has already finished ends immediately on restart, since a
            // completed iterator yields nothing more.
            if (_refreshRoutined != null)
                StartCoroutine(_refreshRoutined);
        }

        private void OnDestroy()
        {
            // Detaches from the unit's and room's events so they no longer call into this
            // destroyed component.
            ReleaseHandlers();
        }
    }
}
