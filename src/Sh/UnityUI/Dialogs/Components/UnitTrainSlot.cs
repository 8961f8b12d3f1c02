/*
 * Shows a unit's training in the room it currently works in: a progress bar, the time left, the
 * force-train price, the stat gain and, in upper-panel slots, stop hints and a power gain. Init
 * drops the event subscriptions of the previous unit, sets up the base slot, subscribes to the new
 * unit's train-info events and its room's force-lock event, then redraws through
 * OnTrainInfoActualize. That redraw also restarts a coroutine. While training runs, the coroutine
 * refreshes the progress once a second. When training stops, it redraws visibility one more time.
 * When a slot is dragged, the dragged object has all training decorations hidden.
 */
using Sh.UnityUI.ProgressBars;

namespace Sh.UnityUI.Dialogs.Components
{
	using UnityEngine;
	using System.Collections;
	using Sh.Units.Power;
	using Settings;
	using Rooms;
	using Rooms.HelpingComponents;
	using ServerInteraction;
	using Sh.Units;
	using Sh.UI;
	using GuiSystem;

	public class UnitTrainSlot : UnitSlot
	{
		[SerializeField]
		private BaseProgressBar _progress;

		[SerializeField]
		private RectTransform _completePanel;

		[SerializeField]
		private UnitStatLine _unitStat;

		[SerializeField]
		private UnityEngine.UI.Button _forceTrainButton;

		[SerializeField]
		private UnityEngine.UI.Text _forcePriceValue;

		[SerializeField]
		private RectTransform _infoBack;

		[SerializeField]
		private UnityEngine.UI.Text _stoppedLabel;

		[SerializeField]
		private UnityEngine.UI.Text _stoppedHint;

		[SerializeField]
		private UnityEngine.UI.Text _powerLabel;

		[SerializeField]
		private UnityEngine.UI.Text _powerValue;

		/// <summary>
		/// When true, the slot also drives the info back, the fake overlap, the stop hint and label
		/// and the power lines. HideDecors dereferences the info back, hint and label without null
		/// checks only in this mode.
		/// </summary>
		[SerializeField]
		private bool _fromUpperPanel;

		[SerializeField]
		private UnityEngine.UI.Text _progressTimer;
		
		[SerializeField]
		private GameObject _fakeOverlap;

		[SerializeField]
		private UnityEngine.UI.LayoutElement _layoutElement;

		/// <summary>
		/// Handle of the running refresh coroutine. OnTrainInfoActualize stops it before starting a
		/// new one, so at most one loop runs per slot.
		/// </summary>
		IEnumerator _refreshRoutined;

		/// <summary>
		/// These two references are kept so that ReleaseHandlers unsubscribes from the same
		/// instances it subscribed to, even after the unit changes.
		/// </summary>
		TrainUnitInfo _trainInfo;
		TrainingRoomStateHolder _trainingRoom;
		
		#region init
		public override void Init(Unit unit, UnitSlotType unitSlotType, bool forProduction = false)
		{
			// Unsubscribes while _trainInfo still points at the previous unit's info. Without this
			// step, events from the old unit would keep redrawing this slot.
			ReleaseHandlers();
			base.Init(unit, unitSlotType, forProduction);
			InitHandlers();
			OnTrainInfoActualize();
			if (_layoutElement != null)
			{
				// An empty slot is 180 wide and a slot with a unit is 380 wide.
				_layoutElement.preferredWidth = unit == null ? 180 : 380;
			}
		}
		#endregion

		#region Handlers
		
		void InitHandlers()
		{
			// With no unit or no train info, _trainInfo stays null, nothing is subscribed and a
			// later ReleaseHandlers returns at once.
			_trainInfo = GetUnit() == null ? null : GetUnit().TrainInfo;
			if (_trainInfo == null)
			{
				return;
			}
			_trainingRoom = TryGetTrainingRoom();
			if (_trainingRoom == null)
			{
				return;
			}
			// Removing the handlers before adding them means that calling this twice for the same
			// info does not subscribe twice. In C#, removing a handler that was never added does
			// nothing.
			ReleaseHandlers();
			_trainInfo.OnTrainComplete += OnTrainComplete;
			_trainInfo.OnTrainInfoActualize += OnTrainInfoActualize;
			_trainingRoom.OnForceLockChanged += OnForceLockChanged;
		}
		/// <summary>
		/// Walks from the unit to its worker, then to the current working room, then to that room's
		/// training state. It returns null at the first missing link.
		/// </summary>
		TrainingRoomStateHolder TryGetTrainingRoom()
		{
			var unit = GetUnit();
			if (unit == null)
			{
				return null;
			}
			var worker = unit.GetWorker();
			if (worker == null)
			{
				return null;
			}

			var room = worker.GetCurrentWorkingRoomBase();
			if (room == null)
			{
				return null;
			}
			return room.GetTraining();

		}

		void OnForceLockChanged()
		{
			if (_trainingRoom != null)
			{
				// The button is greyed out only while the room's force option is locked by
				// watching video. With no room the button is left unchanged.
				_forceTrainButton.gameObject.SetDesaturated(_trainingRoom.ForceLockedByWatchingVideo);
			}
		}

		void ReleaseHandlers()
		{
			if (_trainInfo == null)
			{
				return;
			}
			_trainInfo.OnTrainComplete -= OnTrainComplete;
			_trainInfo.OnTrainInfoActualize -= OnTrainInfoActualize;
			if (_trainingRoom != null)
			{
				_trainingRoom.OnForceLockChanged -= OnForceLockChanged;
			}
		}
		protected override void OnDestroy()
		{
			ReleaseHandlers();
			base.OnDestroy();
		}
			
		#endregion

		#region Life cycle
		protected void OnEnable()
		{
			OnTrainInfoActualize();
		}

		/// <summary>
		/// Waits one second before each progress update and checks the condition again after each
		/// wait. Once training is no longer in progress, it redraws visibility so that the
		/// completed or stopped layout replaces the progress widgets.
		/// </summary>
		private IEnumerator UpdateRoutined()
		{
			while(IsTrainingPerformNow())
			{
				yield return new WaitForSeconds(1f);
				UpdateProgress();
			}
			SetElementsVisibility();
		}
		#endregion

		
		#region train info

		bool IsUnitCanTrainInRoom()
		{
			return GetUnit() != null && GetUnit().TrainInfo.CanTrainUnitInRoom();
		}
		bool IsTrainingCompleteNow()
		{
			return GetUnit() != null && GetUnit().TrainInfo.TrainCompleted();
		}

		/// <summary>
		/// "In progress" means the unit can train in its room and force training is offered. A
		/// completed or stopped training therefore returns false, which ends the refresh loop.
		/// </summary>
		bool IsTrainingPerformNow()
		{
			return GetUnit() != null && GetUnit().TrainInfo.CanTrainUnitInRoom() && GetUnit().TrainInfo.CanForceTrain;
		}

		private float GetTrainingNormalizedProgress()
		{
			return GetUnit() == null ? 0f : GetUnit().TrainInfo.CalculateTrainingProgress();
		}

		private int GetTrainingLeftSeconds()
		{
			return GetUnit() == null ? 0 : GetUnit().TrainInfo.GetLeftTime();
		}

		private int GetTrainingForcePrice()
		{
			return GetUnit() == null ? 0 : GetUnit().TrainInfo.GetForcePrice();
		}
		#endregion
		#region Update GUI

		private void UpdateProgress()
		{
			if (_forcePriceValue != null)
			{
				_forcePriceValue.text = StringUtils.FormatInt(GetTrainingForcePrice());
			}
			if (_progress != null)
			{
				// Progress is passed as a value out of 100 and truncated, so 0.37 becomes 37 and
				// 0.999 becomes 99.
				_progress.SetProgress(100, (int)(GetTrainingNormalizedProgress() * 100f));
			}

			if (_progressTimer != null)
			{
				_progressTimer.text = DateUtils.FormatSeconds(GetTrainingLeftSeconds());
			}
		}

        public override void SetSelected(bool value)
        {
            base.SetSelected(value);
            RefreshBackgroundColor();
        }

        /// <summary>
        /// The training-complete colour takes priority over the selection colour. SetSelected calls
        /// this, so a completed slot keeps that colour when it is selected.
        /// </summary>
        private void RefreshBackgroundColor()
        {
            if (IsTrainingCompleteNow())
            {
                SetBackColor(Palette.UnitSlot.TrainingComplete);
                return;
            }
            RefreshSelectedColor();
        }
            
		public override void SetElementsVisibility()
		{
			base.SetElementsVisibility();

			if (nameLabel != null)
			{
				nameLabel.enabled = !IsEmpty();
			}
			if (_infoBack != null)
			{
				// The info back and the overlap are shown only in the upper panel and only for a
				// non-empty slot.
				_infoBack.gameObject.SetActive(_fromUpperPanel && !IsEmpty());
			}

			if(_fakeOverlap != null){
				_fakeOverlap.SetActive(_fromUpperPanel && !IsEmpty());
			}

		    RefreshBackgroundColor();
			if (_progress != null)
			{
				// For a unit that can train in its room, the progress bar shows until completion.
				// The force button shows only while training is in progress. The complete panel
				// shows only after completion.
				_progress.gameObject.SetActive(IsUnitCanTrainInRoom() && !IsTrainingCompleteNow());
			}

			if (_forceTrainButton != null)
			{
				_forceTrainButton.gameObject.SetActive(IsUnitCanTrainInRoom() && IsTrainingPerformNow());
			}
			if (_completePanel != null)
			{
				_completePanel.gameObject.SetActive(IsUnitCanTrainInRoom() && IsTrainingCompleteNow());
			}

			if (nameLabel != null)
			{
				nameLabel.gameObject.SetActive(!IsEmpty());
			}

			// Without a unit or a training room, the stat line, hints and power lines keep
			// whatever state they had before.
			if (GetUnit() == null || GetUnit().TrainInfo.TrainingRoom == null)
			{
				return;
			}
			var unitStat = GetUnit().TrainInfo.TrainingRoom.Stat;
			SetBaseUnitStat(unitStat);
			if (_unitStat != null)
			{
				// The stat line shows the room's stat icon with the gain. For example, a delta of
				// 5 shows as "+5".
				_unitStat.Init(unitStat, string.Format("+{0}", GetUnit().TrainInfo.GetUnitTrainDeltaInRoom()));
			}

			// The hint, the label and the power lines exist only in upper-panel slots.
			if (!_fromUpperPanel)
			{
				return;
			}

			if (_stoppedHint != null)
			{
			    _stoppedHint.gameObject.SetActive(!IsTrainingPerformNow());
                _stoppedHint.text = GetUnit().TrainInfo.GetStopTrainHint();
			}

			if (_stoppedLabel != null)
			{
				_stoppedLabel.gameObject.SetActive(!IsTrainingPerformNow());
			    // The label is visible whenever training is not in progress, but it carries the
			    // ready text only after completion. Otherwise it is empty.
			    _stoppedLabel.text = IsTrainingCompleteNow() ? Localization.Get("LID.Window.Training.Ready") : string.Empty;
			}
			
			//power
			int unitTrainCap = TrainUnitInfo.GetUnitTrainCap(GetUnit());
			int statValue = GetUnit().GetStats().GetBase(unitStat).ExactInt();
			int roomCap = TrainUnitInfo.GetRoomTrainCap(GetUnit().TrainInfo.TrainingRoom);
			// Power is shown only for the FIGHTER stat of an unfinished training whose base value
			// is below both caps. For example, with a unit cap of 50 and a room cap of 45, a stat
			// of 40 shows it and a stat of 45 hides it.
			bool needShowPower = !IsTrainingCompleteNow() 
				&& unitStat == UnitStat.FIGHTER
				&& unitTrainCap > statValue 
				&& statValue < roomCap;
			if (needShowPower)
			{
				if (_powerLabel != null)
				{
					_powerLabel.gameObject.SetActive(true);
				}
				if (_powerValue != null)
				{
					_powerValue.gameObject.SetActive(true);
					_powerValue.text = string.Format("+{0}", StringUtils.FormatInt(PowerHelper.PowerPerTrainedStat(GetUnit(), unitStat)));
				}
			}
			else
			{
				if (_powerLabel != null)
				{
					_powerLabel.gameObject.SetActive(false);
				}
				if (_powerValue != null)
				{
					_powerValue.gameObject.SetActive(false);
				}
			}
			
		}
		#endregion

		#region private

		/// <summary>
		/// A click completes the training cycle when that is allowed. Otherwise the base slot click
		/// behaviour runs.
		/// </summary>
		public override void SlotClicked()
		{
			var unit = GetUnit();
			if (unit != null && unit.TrainInfo.CanCompeteTrainCycle)
			{
				unit.TrainInfo.CompleteCycle();
			}
			else
			{
				base.SlotClicked();
			}
		}


		protected override void SetBaseUnitStat(UnitStat stat)
		{
			// While training is in progress, the class value shows the base value plus the room's
			// gain. For example, base 12 with a delta of 3 shows "12+3".
			if (IsTrainingPerformNow())
			{
				classIcon.sprite = Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(stat);
				int baseStatValue = GetUnit().GetStats().GetBase(stat).ExactInt();
				classValue.text = string.Format("{0}+{1}", baseStatValue, StringUtils.FormatInt( GetUnit().TrainInfo.GetUnitTrainDeltaInRoom()));
			}
			else
			{
				base.SetBaseUnitStat(stat);
			}
		}
		#endregion

		#region force train
		public void OnForceTrainClicked()
		{
			// Ignored unless training is in progress. While the room's force is locked by video, a
			// warning message is shown instead and no training is forced.
			if (!IsTrainingPerformNow())
			{
				return;
			}
			if (_trainingRoom.ForceLockedByWatchingVideo)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.DecreaseTrainingLockedByWatchingAds"), ColorUtils.Warning);
				return;
			}
			
			GetUnit().TrainInfo.DoForceTrain();
		}

		/// <summary>
		/// Same completion as SlotClicked, but without falling back to the base click.
		/// </summary>
		public void OnCompleteTrainClicked()
		{
			var unit = GetUnit();
			if (unit != null && unit.TrainInfo.CanCompeteTrainCycle)
			{
				unit.TrainInfo.CompleteCycle();
			}
		}
		#endregion

		#region handlers

		//called on updated items
		public void OnTrainInfoActualize()
		{
			// The elements are redrawn even when the slot is inactive, but the coroutine is only
			// started when it is active, because Unity refuses to start coroutines on inactive
			// objects. OnEnable calls this method again, so the loop resumes when the slot is
			// shown.
			SetElementsVisibility();
			UpdateProgress();
			OnForceLockChanged();
			if (!gameObject.activeInHierarchy)
			{
				return;
			}
			if(_refreshRoutined != null)
			{
				StopCoroutine(_refreshRoutined);
				_refreshRoutined = null;
			}
			_refreshRoutined = UpdateRoutined();
			StartCoroutine(_refreshRoutined);
		}

		//called only for certain item
		private void OnTrainComplete()
		{
			OnTrainInfoActualize();
			// After completion the slot becomes draggable only in the unit management panel.
			SetDraggable(GetSlotType() == UnitSlotType.UnitManagemantPanel);
		}

		#endregion

		#region draggin
		/// <summary>
		/// Hides every training-specific element on the given slot. The complete panel, force
		/// button, progress bar and stat line are accessed without null checks, so they must be
		/// assigned.
		/// </summary>
		private void HideDecors(UnitTrainSlot slot)
		{
			if (slot._fromUpperPanel)
			{
				slot._infoBack.gameObject.SetActive(false);
				slot._stoppedHint.gameObject.SetActive(false);
				slot._stoppedLabel.gameObject.SetActive(false);
				if (slot._powerLabel != null)
				{
					slot._powerLabel.gameObject.SetActive(false);
				}
				if (slot._powerValue != null)
				{
					slot._powerValue.gameObject.SetActive(false);
				}
			}
			slot._completePanel.gameObject.SetActive(false);
			slot._forceTrainButton.gameObject.SetActive(false);
			slot._progress.gameObject.SetActive(false);
			slot._unitStat.gameObject.SetActive(false);
		}

		protected override DragItemBase GetDraggedObject()
		{
			// The base class supplies the dragged object, and its decorations are hidden so the
			// dragged item shows only the unit.
			var slot = base.GetDraggedObject() as UnitTrainSlot;
			HideDecors(slot);
			return slot;
		}
		#endregion
	}
}
