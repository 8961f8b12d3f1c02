/*
 * Drives a room's construction or upgrade timer until it runs out, is forced or is canceled. Awake
 * finds the RoomBase and starts a portioned process, which takes its base time and reduction from
 * the nested supplier. In our normal location it also adds a progress bar, and it always spawns a
 * smoke effect. Worker and location feature hooks come in pairs: the before hook recalculates the
 * completed portion while the old reduction still applies, and the after hook refreshes the bar.
 * UpdateGameTime polls SecondsLeft and calls OnTimeCompleted when it reaches zero, which notifies
 * the location and removes this component. Load and the parameterless Save carry the build type
 * and process state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms.StateListeners;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units;
using Sh.UnityUI.LocationObjectsElements;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Rooms
{
	public class BuildStateHolder : TimeDependedBehaviour, IRoomStateHolder, IWorkerListener, IAforeWorkerListener, ILocationFeaturesStateListener
	{
		/// <summary>
		/// Feeds the portioned process the current base time and speed-up, read live from the
		/// holder on every call.
		/// </summary>
		private class PortionedProcessDataSupplier : RoomPortionedProcess.IDataSupplier
		{
			private readonly BuildStateHolder _holder;

			public PortionedProcessDataSupplier(BuildStateHolder holder)
			{
				_holder = holder;
			}

			public int GetBaseTime()
			{
				return _holder.GetBaseBuildTime();
			}

			/// <summary>
			/// Sums the worker share and the integrated feature reduction. For example, 3 workers
			/// with a per-unit value of 0.1 give 0.3 before any feature is added.
			/// </summary>
			public double GetReductionCoefficient()
			{
				double reductionSum = _holder.GetWorkersCount() * DataHelper.GlobalSettings.BuildReducePortionPerUnit;
				if (Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.BUILD_TIME_REDUCTION))
				{
					var feature = Main.Instance.Session.Features.GetFeature<TimeReductionFeatureIntegrator>(LocationFeature.Types.FeatureType.BUILD_TIME_REDUCTION);
					reductionSum += feature.GetIntegratedTimeReduction();
				}
				return reductionSum;
			}
		}

		private Sh.ServerInteraction.RoomEntry.Types.BuildType _buildType;
		private ObjectTimeProgress _progress;
		private GameObject _smoke;
		private RoomPortionedProcess _portionedProcess;

		private RoomBase _room;

		private bool _forced;
		private bool _completed;
		private bool _canceled;

		/// <summary>
		/// Returned by GetTypesToListen, so only build time reduction changes trigger the feature
		/// hooks.
		/// </summary>
		private static readonly List<LocationFeature.Types.FeatureType> _dependedLocationFeatureTypes =
			new List<LocationFeature.Types.FeatureType>() {LocationFeature.Types.FeatureType.BUILD_TIME_REDUCTION};
		

		private Sh.Settings.Room RoomProto { get; set; }

		/// <summary>
		/// The bar exists only in our normal location; elsewhere SetVisualTimeLeft returns at once.
		/// UpdateGameTime may finish the build right away if no time is left.
		/// </summary>
		public void Init(Sh.ServerInteraction.RoomEntry.Types.BuildType type)
		{
			_buildType = type;

			if (Game.IsOurNormalLocation())
			{
				_progress.Init(GetRealBuildTime(), SecondsLeft(), _room.GetWidthInMeters());
			}
			
			SetVisualTimeLeft();
			UpdateGameTime();
		}

		/// <summary>
		/// The smoke is a separate object parented to the GameObject, and removing this component
		/// leaves the GameObject in place, so the smoke is destroyed here.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (_smoke != null)
				Destroy(_smoke);
		}

		protected override void Awake()
		{
			base.Awake();

			_room = GetComponent<RoomBase>();
			// Starts timing from now; Load later replaces this with the saved portion.
			_portionedProcess = RoomPortionedProcess.StartFromNow(new PortionedProcessDataSupplier(this));

			if (Game.IsOurNormalLocation())
			{
				_progress = gameObject.AddComponent<ObjectTimeProgress>();
			}

			RoomProto = _room.Room;
			// Picks prefab 1 to 3 from CellSize/3*StackSize using integer division. CellSize 6
			// with StackSize 2 gives 4, clamped to 3; CellSize 2 gives 0, raised to 1.
			_smoke =
				Instantiate(
					UnityEngine.Resources.Load<GameObject>("Prefabs/Effects/Construction/construction" +
					                           Math.Max(1, Math.Min(3, RoomProto.CellSize/3*RoomProto.StackSize))));
			_smoke.transform.SetParent(gameObject.transform, false);
			// Centers the effect along the room's width of StackSize*CellSize*CellWidth.
			_smoke.transform.localPosition = new Vector3(RoomProto.StackSize*RoomProto.CellSize*GameSettings.CellWidth/2f, 0.2f, 0.5f);
		}

		public override void UpdateGameTime()
		{
			if (Game.IsNotOurNormalLocation()) {
				return;
			}

			// Stops OnTimeCompleted from running a second time once the build is finished.
			if (_forced || _completed) {
				return;
			}

			int timeLeft = SecondsLeft();
			if (timeLeft <= 0) {
				OnTimeCompleted(false);
			}
		}

		public void OnTimeCompleted(bool forced)
		{
			if (Game.IsNotOurNormalLocation()) {
				return;
			}

			// The flags are set before the location is told, so SecondsLeft already reports 0
			// during that call.
			_forced = forced;
			_completed = true;

			Game.Instance.Location.OnConstructionComplete(_room, _buildType, false);

			_progress.Destroy();
			_progress = null;
			// Unity's OnDestroy for this component then removes the smoke.
			Destroy(this);
		}

		public void Load(RoomEntry roomEntry)
		{
			var state = roomEntry.BuildState;

			//set build part and count created parts for sync client time with server
			_portionedProcess.Load(state.BuiltPortion);
			Init(state.Type);

			//visual update time for sync client with server, because init server use decause we has been update time earlier
			SetVisualTimeLeft();
		}

		/// <summary>
		/// Writes nothing; the parameterless Save produces the build state.
		/// </summary>
		public void Save(RoomEntry builder)
		{

		}

		public RoomEntry.Types.BuildState Save()
		{
			return new RoomEntry.Types.BuildState(_buildType, _portionedProcess.Save());
		}

		public static bool CanBeAppliedToEntry(RoomEntry entry)
		{
			return entry.HasBuildState;
		}

		/// <summary>
		/// A forced finish also sets _completed, so it ends construction too.
		/// </summary>
		public bool UnderConstruction()
		{
			return !_completed && !_canceled;
		}

		/// <summary>
		/// Swapping RoomProto changes what GetBaseBuildTime reads on later calls.
		/// </summary>
		public void InitWithRoomProto(Room roomProto)
		{
			RoomProto = roomProto;
			if (_completed)
				_portionedProcess.ClearCompletedPortion();
		}

		/// <summary>
		/// Runs before the worker count changes, so the recalculation still sees the old reduction
		/// coefficient.
		/// </summary>
		public void OnAddWorkerAfore(Unit unit)
		{
			_portionedProcess.RecalculateCompletedPortion();
		}

		public void OnAddWorker(Unit unit)
		{
			//update time left after this worker has been added
			SetVisualTimeLeft();
		}

		public void OnRemoveWorkerAfore(Unit unit)
		{
			_portionedProcess.RecalculateCompletedPortion();
		}

		public void OnRemoveWorker(Unit unit)
		{
			//update time left after this worker has been removed
			SetVisualTimeLeft();
		}

		private void SetVisualTimeLeft()
		{
			//for logic server
			if (_progress == null)
			{
				return;
			}

			_progress.Refresh(GetRealBuildTime(), SecondsLeft());
		}

		//basic construction time for current building grade
		public int GetBaseBuildTime()
		{
			// UPGRADE takes the next grade's time, so a grade 2 room reads the grade 3 entry with
			// the same id and stack size.
			switch (_buildType)
			{
				case ServerInteraction.RoomEntry.Types.BuildType.CONSTRUCT:
					return RoomProto.BuildTime;
				case ServerInteraction.RoomEntry.Types.BuildType.UPGRADE:
					var newGradeRoom = DataHelper.GetRoom(RoomProto.Id, RoomProto.Grade + 1, RoomProto.StackSize);
					return newGradeRoom.BuildTime;
				default:
					Logger.Error("Unknown BuildType " + _buildType);
					return 0;
			}
		}

		//return time of construction, includes construction acceleration
		private int GetRealBuildTime()
		{
			return _portionedProcess.GetRealFullTime();
		}

		//return time left, includes construction acceleration
		public int SecondsLeft()
		{
			// A forced finish reports 0 whatever the process still holds.
			if (_forced || _completed)
			{
				return 0;
			}
			
			return _portionedProcess.GetRealLeftTime();
		}

		//return time left without construction acceleration
		public int BaseSecondsLeft()
		{
			if (_forced || _completed)
			{
				return 0;
			}
			
			return _portionedProcess.GetBaseLeftTime();
		}

		private int GetWorkersCount()
		{
			// A null worker collection counts as zero workers.
			return _room.GetWorkers() != null ? _room.GetWorkers().Count() : 0;
		}

		public ServerInteraction.RoomEntry.Types.BuildType GetBuildType()
		{
			return _buildType;
		}

		/// <summary>
		/// Unity defers Destroy until the end of the frame, so _canceled is still set after it. The
		/// location is not notified here.
		/// </summary>
		public void Cancel()
		{
			_progress.Destroy();
			_progress = null;
			Destroy(this);

			_canceled = true;
		}

		public IList<LocationFeature.Types.FeatureType> GetTypesToListen()
		{
			return _dependedLocationFeatureTypes;
		}

		/// <summary>
		/// Mirrors the worker hooks: before recalculates, after refreshes.
		/// </summary>
		public void OnBeforeFeatureChange()
		{
			_portionedProcess.RecalculateCompletedPortion();
		}

		public void OnFeatureChanged()
		{
			SetVisualTimeLeft();
		}

		public void OnFeatureLoaded()
		{
			SetVisualTimeLeft();
		}
	}
}
