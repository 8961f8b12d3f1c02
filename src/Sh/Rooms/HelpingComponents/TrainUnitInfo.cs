/*
 * Tracks one unit's training cycle: which stat is trained, when the cycle started on server time
 * and how long it lasts. A start time and duration of -1 (after Reset) mean no cycle is running,
 * and Stat UNKNOWN_UNIT_STAT means no training room. StartNewCycle picks the duration for the
 * current stat value. When the time runs out, CompleteCycle raises the stat by one; Force does the
 * same earlier for diamonds. Either one notifies the server, resets, and starts the next cycle or
 * marks the unit inactive at a cap. OnTrainInfoActualize and OnTrainComplete let listeners
 * refresh.
 */
using System;
using Sh;
using Sh.Checkers;
using Sh.Settings;
using Sh.UI;
using Sh.Units;
using Sh.Utils.Log;
using UnityEngine;
using Units;

namespace Sh.Rooms.HelpingComponents
{
	public class TrainUnitInfo
	{
		public Action OnTrainInfoActualize;

		public Action OnTrainComplete;

		private int _trainStartTime;

		private int _duration;

		public Unit Unit { get; private set; }

		public UnitStat Stat { get; private set; }

		public TrainingRoomArticle TrainingRoom { get; private set; }

		/// <summary>
		/// TrainingRoom is filled only when the unit already works in a training room; the cycle
		/// always starts idle.
		/// </summary>
		public TrainUnitInfo(Unit unit)
		{
			Unit = unit;
			if (Unit.GetWorker().CurrentWorkingRoomTypeIs(Sh.Settings.Room.Types.Type.TRAINING))
			{
				TrainingRoom = Unit.GetWorker().CurrentWorkingRoom.Room.GetExtension<TrainingRoomArticle>(TrainingRoomArticle.Ext);
			}
			Reset();
		}

		public void Init(UnitStat stat, int trainStartTime, int duration)
		{
			Stat = stat;
			_trainStartTime = trainStartTime;
			_duration = duration;
			// Reads the room from the worker's current room, so Init requires the unit to be
			// assigned to one.
			TrainingRoom = Unit.GetWorker().CurrentWorkingRoom.Room.GetExtension<TrainingRoomArticle>(TrainingRoomArticle.Ext);
			if (OnTrainInfoActualize != null)
			{
				OnTrainInfoActualize.Invoke();
			}
		}

		/// <summary>
		/// True only when a cycle has run out while the stat is known, the unit is working and the
		/// room is not under construction; CanForceTrain has the same conditions but requires the
		/// cycle to be unfinished.
		/// </summary>
		public bool CanCompeteTrainCycle
		{
			get
			{
				if (!TrainCompleted())
				{
					return false;
				}
				return Stat != UnitStat.UNKNOWN_UNIT_STAT && _trainStartTime > 0 && Unit.GetWorker().Working && !Unit.GetWorker().CurrentWorkingRoom.GetRoom().IsUnderConstruction();
			}
		}

		public int Duration
		{
			get
			{
				return _duration;
			}
		}

		public bool CanForceTrain
		{
			get
			{
				if (TrainCompleted())
				{
					return false;
				}
				return Stat != UnitStat.UNKNOWN_UNIT_STAT && _trainStartTime > 0 && Unit.GetWorker().Working && !Unit.GetWorker().CurrentWorkingRoom.GetRoom().IsUnderConstruction();
			}
		}

		public void DoForceTrain()
		{
			int leftTime = GetLeftTime();
			if (leftTime <= 0)
			{
				return;
			}
			TryForceTrain();
		}

		public void StartNewCycle()
		{
			if (!CanTrainUnitInRoom())
			{
				return;
			}
			// Picks the duration of the smallest ToValue above the current value. For example,
			// entries (ToValue 5, Duration 60) and (ToValue 10, Duration 120) give 60 for value 3
			// and 120 for value 7; with no ToValue above the value the duration stays 0.
			int duration = 0;
			int closestToValue = int.MaxValue;
			int currentValue = Unit.GetStats().GetBase(TrainingRoom.Stat).ExactInt();
			foreach (TrainingRoomArticle.Types.StatTrainDuration trainDuration in TrainingRoom.TrainDurationsList)
			{
				if (currentValue < trainDuration.ToValue && closestToValue > trainDuration.ToValue)
				{
					closestToValue = trainDuration.ToValue;
					duration = trainDuration.Duration;
				}
			}
			Init(TrainingRoom.Stat, GameTime.ServerTime, duration);
			if (Unit.GetTrainTimer() != null)
			{
				Unit.GetTrainTimer().SetTime(GetLeftTime());
			}
			Unit.SetInactive(false);
		}

		public int GetForcePrice()
		{
			return MoneyUtils.GetDiamondsToForce(GetLeftTime(), ProcessTimeCost.Types.ProcessType.TRAINING_PROCESS);
		}

		private void TryForceTrain()
		{
			if (!CanForceTrain)
			{
				return;
			}
			Force();
		}

		private void Force()
		{
			// The price is taken from the time left before anything changes.
			int diamondsToForce = MoneyUtils.GetDiamondsToForce(GetLeftTime(), ProcessTimeCost.Types.ProcessType.TRAINING_PROCESS);
			ResourcesCollection resourcesNeeded = new ResourcesCollection(ResourceType.DIAMOND, diamondsToForce);
			CheckerCase check = CheckerCaseFactory.CreateForHasEnoughResources(resourcesNeeded, delegate
			{
				GuiFactory.ShowRoomInfoDialog(Unit.GetWorker().CurrentWorkingRoom.GetRoom());
			});
			// Stops when the check fails; Force itself is handed to the checker along with the
			// check.
			if (!ComplexChecker.CheckAndShowDialog(check, Force))
			{
				return;
			}
			ShowCompleteMessage();
			int unitTrainDeltaInRoom = GetUnitTrainDeltaInRoom();
			// The server receives the raised value (rounded base plus one) and the diamonds spent,
			// then the same changes are applied locally.
			Sh.ServerInteraction.TrainingCompleteCommand.Send(Unit.Id, Stat, Unit.GetStats().GetBase(Stat).RoundedInt() + unitTrainDeltaInRoom, diamondsToForce);
			Game.Instance.Location.OurResources.DeltaResources(new ResourcesCollection(ResourceType.DIAMOND, diamondsToForce).Invert());
			Game.Instance.Location.Happiness.Increase(IncreaseEventType.TRAINING_COMPLETE);
			Game.Instance.TryToUpdateStatsOnMainScreen();
			Unit.GetStats().DeltaBase(Unit.TrainInfo.Stat, unitTrainDeltaInRoom);
			// Reset comes before CanTrainUnitInRoom, so the next cycle is judged on the raised
			// stat.
			Reset();
			if (CanTrainUnitInRoom())
			{
				StartNewCycle();
			}
			else
			{
				Unit.SetInactive(true);
			}
			if (OnTrainComplete != null)
			{
				OnTrainComplete.Invoke();
			}
		}

		private void ShowCompleteMessage()
		{
			Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Rooms.Training.Improved $unit $statName $delta", Unit.UnitName, Localization.Get(DataHelper.StatData.GetUnitStatDescription(Stat).Name), Unit.GetStats().GetBase(Stat).ExactInt() + GetUnitTrainDeltaInRoom()));
		}

		/// <summary>
		/// Negative once overdue; for example, duration 120 started at 1000 gives 70 at server time
		/// 1050.
		/// </summary>
		public int GetLeftTime()
		{
			return Duration - (GameTime.ServerTime - _trainStartTime);
		}

		public int GetTrainStartTime()
		{
			return _trainStartTime;
		}

		public void SetTrainStartTime(int serverTime)
		{
			_trainStartTime = serverTime;
		}

		/// <summary>
		/// Never true without a stat or a start time, so an idle or reset cycle never counts as
		/// complete.
		/// </summary>
		public bool TrainCompleted()
		{
			if (Stat == UnitStat.UNKNOWN_UNIT_STAT || _trainStartTime <= 0)
			{
				return false;
			}
			int serverTime = GameTime.ServerTime;
			int leftTime = Duration - (serverTime - _trainStartTime);
			return leftTime <= 0;
		}

		public void OnAddToTrainingRoom(TrainingRoomArticle room)
		{
			TrainingRoom = room;
			Stat = room.Stat;
			if (OnTrainInfoActualize != null)
			{
				OnTrainInfoActualize.Invoke();
			}
		}

		public void OnRemoveFromTrainingRoom()
		{
			TrainingRoom = null;
			Stat = UnitStat.UNKNOWN_UNIT_STAT;
			Reset();
			if (OnTrainInfoActualize != null)
			{
				OnTrainInfoActualize.Invoke();
			}
		}

		public void Reset()
		{
			_trainStartTime = -1;
			_duration = -1;
		}

		public bool NeedStartNewCycle()
		{
			return _trainStartTime <= 0 && CanTrainUnitInRoom();
		}

		public float CalculateTrainingProgress()
		{
			if (TrainCompleted())
			{
				return 1f;
			}
			if (GetTrainStartTime() <= 0)
			{
				return 0f;
			}
			int trainStartTime = GetTrainStartTime();
			// Ratio of elapsed time to duration; for example, 50 of 120 gives about 0.42. The idle
			// case already returned 0, and Math.Max keeps the divisor at least 1.
			return (float)(GameTime.ServerTime - trainStartTime) / (float)Math.Max(Duration, 1);
		}

		/// <summary>
		/// The room's cap is its largest ToValue; a null room or an empty list gives 0, which stops
		/// training.
		/// </summary>
		public static int GetRoomTrainCap(TrainingRoomArticle room)
		{
			if (room == null)
			{
				return 0;
			}
			int cap = 0;
			foreach (TrainingRoomArticle.Types.StatTrainDuration trainDuration in room.TrainDurationsList)
			{
				if (trainDuration.ToValue > cap)
				{
					cap = trainDuration.ToValue;
				}
			}
			return cap;
		}

		public int GetRoomTrainCap()
		{
			return GetRoomTrainCap(TrainingRoom);
		}

		public static int GetUnitTrainCap(Unit unit)
		{
			// A unit without potential has no cap of its own, so only the room cap limits it.
			return (unit.Potential != null) ? unit.Potential.Cap : int.MaxValue;
		}

		public int GetUnitTrainCap()
		{
			return GetUnitTrainCap(Unit);
		}

		/// <summary>
		/// Training continues only while the stat is below both caps; a missing working room is not
		/// treated as under construction.
		/// </summary>
		private bool CanTrainUnitInRoom()
		{
			if (TrainingRoom == null || Stat == UnitStat.UNKNOWN_UNIT_STAT)
			{
				return false;
			}
			if (Unit.GetWorker().CurrentWorkingRoom != null && Unit.GetWorker().CurrentWorkingRoom.GetRoom().IsUnderConstruction())
			{
				return false;
			}
			int unitTrainCap = GetUnitTrainCap(Unit);
			int roomTrainCap = GetRoomTrainCap(TrainingRoom);
			int currentValue = Unit.GetStats().GetBase(TrainingRoom.Stat).ExactInt();
			return currentValue < roomTrainCap && currentValue < unitTrainCap;
		}

		/// <summary>
		/// Returns the duration of the first listed entry whose ToValue exceeds the current value,
		/// in list order; returns 0 if none does or there is no room.
		/// </summary>
		public static int GetUnitTrainDurationInRoom(TrainUnitInfo info)
		{
			if (info.TrainingRoom == null)
			{
				return 0;
			}
			int currentValue = info.Unit.GetStats().GetBase(info.TrainingRoom.Stat).ExactInt();
			foreach (TrainingRoomArticle.Types.StatTrainDuration trainDuration in info.TrainingRoom.TrainDurationsList)
			{
				if (trainDuration.ToValue > currentValue)
				{
					return trainDuration.Duration;
				}
			}
			return 0;
		}

		public int GetUnitTrainDeltaInRoom()
		{
			return 1;
		}

		/// <summary>
		/// Resets the running cycle without raising the stat, then starts over or deactivates the
		/// unit. It also removes the unit's TrainingCompleteComponent and refreshes the room's
		/// train hint.
		/// </summary>
		public void Restart()
		{
			Reset();
			if (CanTrainUnitInRoom())
			{
				StartNewCycle();
			}
			else
			{
				Unit.SetInactive(true);
			}
			if (OnTrainComplete != null)
			{
				OnTrainComplete.Invoke();
			}
			global::Units.TrainingCompleteComponent trainingCompleteComponent = Unit.GetComponent<global::Units.TrainingCompleteComponent>();
			if (trainingCompleteComponent != null)
			{
				UnityEngine.Object.Destroy(trainingCompleteComponent);
			}
			Unit.GetWorker().CurrentWorkingRoom.GetRoom().GetTraining().UpdateTrainFighterHintVisibility();
		}

		public string GetStopTrainHint()
		{
			if (TrainingRoom == null || Stat == UnitStat.UNKNOWN_UNIT_STAT)
			{
				return string.Empty;
			}
			int unitTrainCap = GetUnitTrainCap();
			int roomTrainCap = GetRoomTrainCap();
			int currentValue = Unit.GetStats().GetBase(TrainingRoom.Stat).ExactInt();
			// The unit's own cap is reported before the room cap; at the room cap, the hint asks
			// for the next room grade unless the room is already at its maximum grade.
			if (unitTrainCap <= currentValue)
			{
				return Localization.Get("LID.Window.Training.MaxPotentialHint");
			}
			if (roomTrainCap <= currentValue)
			{
				Sh.Settings.Room room = Unit.GetWorker().CurrentWorkingRoom.Room;
				if (DataHelper.GetRoomMaxGrade(room).Grade == room.Grade)
				{
					return Localization.Get("LID.Window.Training.Ready");
				}
				return Localization.Get("LID.Window.Training.RoomLevelHint", room.Grade + 1);
			}
			return string.Empty;
		}

		/// <summary>
		/// Shortening past the elapsed time completes the cycle at once; for example, duration 120
		/// with 100 elapsed and a decrease of 30 leaves -10.
		/// </summary>
		public void DecreaseDuration(int timeDecrease)
		{
			_duration -= timeDecrease;
			if (CanCompeteTrainCycle)
			{
				CompleteCycle();
			}
		}

		/// <summary>
		/// Unlike Force, this fires OnTrainComplete before the next cycle starts, and it tells the
		/// server the new value only after the local stat is raised.
		/// </summary>
		public void CompleteCycle()
		{
			ShowCompleteMessage();
			Unit.GetStats().DeltaBase(Stat, 1);
			Game.Instance.Location.Happiness.Increase(IncreaseEventType.TRAINING_COMPLETE);
			Reset();
			if (OnTrainComplete != null)
			{
				OnTrainComplete.Invoke();
			}
			if (CanTrainUnitInRoom())
			{
				StartNewCycle();
			}
			else
			{
				Unit.SetInactive(true);
			}
			WishComponent.PlayFunAnimation(Unit);
			Sh.ServerInteraction.TrainingCompleteCommand.Send(Unit.Id, Stat, Unit.GetStats().GetBase(Stat).RoundedInt());
		}
	}
}
