/*
 * Holds a workshop room's single craft slot, which is empty, running or finished. Starting a craft
 * checks pieces and resources, deducts them, builds a craft state and notifies the server.
 * Collecting or paying diamonds to force the craft clears the slot. UpdateGameTime drives the
 * transition from running to finished, and worker, clothes and feature callbacks refresh the
 * completed portion. OnCraftStateChanged tells the progress bar manager and workers-inactive
 * holder when a craft starts or ends. A nested supplier gives the timing process its base duration
 * and its speed-up coefficient.
 */
using System;
using System.Collections;
using UnityEngine;
using Sh.Extensions;
using Sh.UI;
using Sh.Settings;
using Sh.ServerInteraction;
using static Sh.ServerInteraction.WorkshopRoomEntry.Types;
using static Sh.Settings.CraftRules.Types;
using Sh.Audio;
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms.StateListeners;
using Sh.Storage;
using Sh.UnityUI.GuiSystem;
using Sh.Units;
using Sh.Utils;
using Sh.Utils.Log;
using Logger = Sh.Utils.Log.Logger;
using Feature = Sh.Settings.LocationFeature.Types.FeatureType;

namespace Sh.Rooms
{
	public class WorkshopRoomStateHolder : TimeDependedBehaviour, 
	IRoomStateHolder,
	IConstructionListener,
	IRoomStackListener,
	IAforeWorkerListener,
	IWorkerClothesListener,
	ILocationFeaturesStateListener
	{
		/// <summary>
		/// Returned by GetTypesToListen so feature changes of these types reach
		/// OnBeforeFeatureChange.
		/// </summary>
		private static readonly List<Feature> _dependedLocationFeatureTypes =
			new List<Feature>()
			{
				Feature.CRAFT_TIME_REDUCTION
			};
		
		public event Action OnCraftStateChanged;

		public event Action OnStartCompleteCraft;

		public event Action<CraftElement, IList<Reward>> OnCompleteCraft;

		public CraftRules ActiveCraftRules { get; private set; }

		public RoomBase BaseRoom { get; private set; }

		WorkshopRoomCraftState _currentCraft;

		WorkersContainer _workers;

		/// <summary>
		/// A snapshot of the location storage's craft pieces, refreshed on storage change events
		/// and when construction starts; checks and deductions read this list.
		/// </summary>
		private readonly List<StoredCraftPiece> _availableCraftPieces = new List<StoredCraftPiece>();

		#region IRoomStateHolder

		public virtual void Load(RoomEntry roomEntry)
		{
			var workshop = roomEntry.GetExtension<WorkshopRoomEntry>(WorkshopRoomEntry.Ext);
			if (workshop == null)
			{
				Logger.Error("Workshop is null!");
				return;
			}
			
			// Rules are loaded before the craft state so element lookups work against the current
			// grade.
			UpdateCraftRules();
			
			_currentCraft = workshop.HasCraftState
				? WorkshopRoomCraftState.CreateFromState(
					RoomPortionedProcess.CreateFromServer(new PortionedProcessDataSupplier(this),
						workshop.CraftState.CraftPortion),
					workshop.CraftState)
				: null;
		}

		public virtual void Save(RoomEntry builder)
		{
			// No active craft is saved as a null craft state.
			var workshop = new WorkshopRoomEntry(HasActiveCraftElement() ? _currentCraft.Save() : null);
			builder.SetExtension(WorkshopRoomEntry.Ext, workshop);
		}

		public virtual void InitWithRoomProto(Sh.Settings.Room roomProto)
		{
			// These workers feed the worker bonus in the supplier's reduction coefficient; if none
			// are found, the error is logged and loading continues.
			_workers = GetComponent<RoomBase>().GetWorkers();
			if (_workers == null)
			{
				Logger.Error("WorkshopRoomStateHolder InitWithRoomProto no workers");
			}
		}

		#endregion

		#region IConstructionListener

		public virtual void OnConstructionStarted()
		{
			UpdateCraftRules();
			OnItemStorageChanged();
		}

		public virtual void OnConstructionComplete()
		{
			UpdateCraftRules();
		}
		
		public void OnInstantUpgrade()
		{
			UpdateCraftRules();
		}
		
		public void CancelGrade()
		{
		}
		
		#endregion
		
		#region IRoomStackListener
		
		public virtual void OnStack(List<RoomBase> stackedRooms)
		{
			throw new Exception("Workshop is not stackable");
		}

		public virtual void OnUnstack(RoomBase unstackedRoom, bool isSource)
		{
			throw new Exception("Workshop is not stackable");
		}

		#endregion
		
		void OnItemStorageChanged()
		{
			_availableCraftPieces.Clear();
			_availableCraftPieces.AddRange(Game.Instance.Location.Storage.CraftPieces);
		}

		protected override void Awake()
		{
			base.Awake();

			if (Game.Instance != null)
			{
				// Game.Instance is checked first; without it the snapshot is only refreshed by
				// OnConstructionStarted.
				Game.Instance.Location.Storage.OnItemsChanged.Add(OnItemStorageChanged);
			}
			
			// Set here in Awake so it exists before Start creates the progress bar manager, whose
			// refresh reads BaseRoom.
			BaseRoom = gameObject.GetComponent<RoomBase>();
		}

		protected void Start()
		{
			gameObject.AddComponent<WorkshopProgressBarManager>().Init(this);
		}

		protected override void OnDestroy()
		{
			if (Game.Instance != null && Game.Instance.Location != null)
			{
				Game.Instance.Location.Storage.OnItemsChanged.Remove(OnItemStorageChanged);
			}

			base.OnDestroy();
		}

		public override void UpdateGameTime()
		{
			// Only a running craft is checked; this is how a craft becomes finished, and no event
			// fires for it, so the progress bar's polling coroutine notices the change.
			if (IsCraftPerformed())
			{
				_currentCraft.CheckForComplete();
			}
		}

		private void UpdateCraftRules()
		{
			ActiveCraftRules = DataHelper.Craft.GetCraftRules(BaseRoom.Room.Id, BaseRoom.Room.Grade);
		}

		public bool CanStartCraftByPieces(CraftElement craftElement)
		{
			// An empty piece list passes. Each required pack is matched against the first stored
			// stack with that id only, so a count split over several stacks can fail.
			foreach (var requiredCraftPiecePack in craftElement.CraftPiecesList)
			{
				var storedCraftPiece = 
					_availableCraftPieces.FirstOrDefault(storedPiece => storedPiece.GetItemId() == requiredCraftPiecePack.CraftPieceId);
				
				if (storedCraftPiece == null || storedCraftPiece.Count < requiredCraftPiecePack.Count)
				{
					return false;
				}
			}

			return true;
		}
		
		private bool CanStartCraftByResources(CraftElement craftElement)
		{
			return Game.Instance.Location.OurResources.HasEnoughResources(
				ResourcesCollection.CreateFromData(craftElement.CraftResources)
				);
		}
		
		public bool CanStartCraft(int craftElementId)
		{
			//Если мы сейчас что-то создаем, то пока не можем начать новое
			if (HasActiveCraftElement())
			{
				return false;
			}
			
			var craftElement = GetCraftElement(craftElementId);

			return craftElement != null &&
			       CanStartCraftByPieces(craftElement) &&
			       CanStartCraftByResources(craftElement);
		}

		public bool HasActiveCraftElement()
		{
			return (_currentCraft != null);
		}
		
		private CraftElement GetCraftElement(int elementId)
		{
			// Groups are searched in order and the first match wins; elements missing from the
			// current grade's rules give null.
			foreach (var elementGroup in ActiveCraftRules.ElementGroupsList)
			{
				bool HasElement(CraftElement element) { return element.Id == elementId; }

				var element = elementGroup.ElementsList.FirstOrDefault((Func<CraftElement, bool>) HasElement);
				if (element != null)
				{
					return element;
				}
			}

			return null;
		}
		
		/**
		 * Может быть null!
		 */
		public CraftElement GetActiveCraftElement()
		{
			// Null also when the running element is no longer in the active rules.
			return HasActiveCraftElement() ? GetCraftElement(_currentCraft.ElementId) : null;
		}
		
		public bool IsCraftPerformed()
		{
			// Running means present but not finished; CanCollectCraft is the finished half of the
			// same state.
			return HasActiveCraftElement() && !_currentCraft.IsComplete();
		}

		public bool CanCollectCraft()
		{
			return HasActiveCraftElement() && _currentCraft.IsComplete();
		}

		public int GetRealCraftSecondsLeft()
		{
			if (!IsCraftPerformed())
			{
				return 0;
			}

			return _currentCraft.GetRealLeftTime();
		}

		int GetBaseCraftSecondsLeft()
		{
			if (!IsCraftPerformed())
			{
				return 0;
			}
			
			return _currentCraft.GetBaseLeftTime();
		}
		
		int GetBaseCraftFullDuration()
		{
			return _currentCraft.BaseFullDuration;
		}
		
		public int GetRealCraftFullDuration()
		{
			// No guard: callers must ensure a craft is active or this dereferences null.
			return _currentCraft.GetRealFullTime();
		}
		
		public int GetForcePrice()
		{
			if(!IsCraftPerformed())
				return 0;
			
			// The price uses base seconds left, not the reduced real time.
			return MoneyUtils.GetDiamondsToForce(GetBaseCraftSecondsLeft(), Settings.ProcessTimeCost.Types.ProcessType.CRAFT_PROCESS);
		}

		void CraftStateChanged()
		{
			if (OnCraftStateChanged != null)
			{
				OnCraftStateChanged();
			}
		}

		public void TryStartCraft(int elementId)
		{
			if (!CanStartCraft(elementId))
			{
				return;
			}

			var craftElement = GetCraftElement(elementId);

			//Создаем стейт
			var craftPiece = new RoomProcessPortion(GameTime.ServerTime, 0);
			// No additional piece and no rewards, so the new state starts not complete.
			var craftState = new CraftState(elementId, craftElement.Duration, null, null, craftPiece);
			_currentCraft = WorkshopRoomCraftState.CreateFromState(
				RoomPortionedProcess.CreateFromServer(new PortionedProcessDataSupplier(this), craftState.CraftPortion),
				craftState);
			
			//Списываем материалы
			foreach (var pieceToReduce in craftElement.CraftPiecesList)
			{
				var itemInStorage =
					_availableCraftPieces.FirstOrDefault(element => element.GetItemId() == pieceToReduce.CraftPieceId);

				if (itemInStorage != null)
				{
					Logger.LogFormat("[STORAGE_OPERATION] REMOVE StartCraft remove item {0}, index {1}", itemInStorage.GetItemId(), itemInStorage.Index);
					// Pieces are removed by storage index; a piece not found in the snapshot is
					// skipped without error.
					Game.Instance.Location.Storage.Remove(itemInStorage.Index, pieceToReduce.Count);
				}
			}

			// Resources are deducted by applying the inverted cost as a delta.
			Game.Instance.Location.OurResources.DeltaResources(ResourcesCollection.CreateFromData(craftElement.CraftResources).Invert());
			CraftCommands.SendStartCraft(BaseRoom.Id, elementId);

			CraftStateChanged();
		}
		
		public void TryCollectCraft()
		{
			if (!CanCollectCraft())
			{
				return;
			}

			CraftCommands.SendCompeteCraft(BaseRoom.Id, this);

			// The slot is cleared after the server command is sent, and listeners are told before
			// the start-complete event fires.
			_currentCraft = null;
			CraftStateChanged();
			
			NotifyStartCompleteCraft();
		}
		
		public void TryForceCraft()
		{
			if (!IsCraftPerformed())
			{
				return;
			}
			
			var dialog = Main.Instance.GuiManager.ShowDialog<BuyForResourceDialog>();
			dialog.InitBuyForResource(Localization.Get("LID.ForceCraft.Title"),
				Localization.Get("LID.ForceCraft.Descr"),
				ResourceType.DIAMOND, 
				GetForcePrice(),
				CompleteCraft,
				() => { GuiFactory.ShowCraftDialog(BaseRoom); },
				() =>
				{
					// While the craft is still running the dialog is kept; once it is no longer
					// running the craft is collected and false is returned.
					if (IsCraftPerformed())
						return true;
	
					TryCollectCraft();
					return false;
				} );

			// The price is refreshed from GetForcePrice while the craft runs, so it falls as base
			// time runs down.
			dialog.ScheduleUpdatePrice(IsCraftPerformed,
				() => new KeyValuePair<ResourceType, int>(ResourceType.DIAMOND, GetForcePrice()),
				true);
		}
		
		public bool HasAdditionalPieceId()
		{
			return HasActiveCraftElement() && _currentCraft.HasAdditionalPieceId;
		}
	
		public int GetAdditionalPieceId()
		{
			if (!HasAdditionalPieceId())
			{
				Logger.Error("GetAdditionalPieceId no piece id");
				// Returns 0 as a fallback, so callers must check HasAdditionalPieceId first.
				return 0;
			}
			
			return _currentCraft.AdditionalPieceId;
		}
		
		void CompleteCraft()
		{
			// The price must be read before the slot is cleared, because GetForcePrice returns 0
			// without a running craft.
			int price = GetForcePrice();
			var resource = new ResourcesCollection(ResourceType.DIAMOND,  price);

			CraftCommands.SendCompeteCraft(BaseRoom.Id, this, price);

			Game.Instance.Location.OurResources.DeltaResources(resource.Invert());

			_currentCraft = null;
			
			CraftStateChanged();
			NotifyStartCompleteCraft();
		}

		void NotifyStartCompleteCraft()
		{
			if (OnStartCompleteCraft != null)
			{
				OnStartCompleteCraft();
			}
		}
		
		public void NotifyCompleteCraft(CraftElement craftElement, IList<Reward> completedCraft)
		{
			if (OnCompleteCraft != null)
			{
				OnCompleteCraft(craftElement, completedCraft);
			}
		}

		public void OnAddWorkerAfore(Unit unit)
		{
			// Recalculation happens in the before-change callbacks, so the completed portion is
			// brought up to date while the old worker or feature state still applies; the
			// after-change callbacks do nothing.
			RecalculateCompletedPortionIfNeeded();
		}

		public void OnRemoveWorkerAfore(Unit unit)
		{
			RecalculateCompletedPortionIfNeeded();
		}
		public void OnBeforeClothesChanged(Unit unit)
		{
			RecalculateCompletedPortionIfNeeded();
		}
		public void OnAfterClothesChanged(Unit unit)
		{
			
		}

		void RecalculateCompletedPortionIfNeeded()
		{
			if (IsCraftPerformed())
			{
				_currentCraft.RecalculatePortion();
			}
		}
		
		public IList<Feature> GetTypesToListen()
		{
			return _dependedLocationFeatureTypes;
		}

		public void OnBeforeFeatureChange()
		{
			RecalculateCompletedPortionIfNeeded();
		}

		public void OnFeatureChanged()
		{
		}

		public void OnFeatureLoaded()
		{
		}

		public int GetCreateTime(CraftElement craftElement)
		{
			var time = craftElement.Duration;
			var reductionTime = 0;

			//Сокращение за счет фич
			if (Main.Instance.Session.Features.HasFeature(Feature.CRAFT_TIME_REDUCTION))
			{
				var feature = Main.Instance.Session.Features.GetFeature<TimeReductionFeatureIntegrator>(Feature.CRAFT_TIME_REDUCTION);
				// Example: a duration of 600 with a reduction of 0.25 gives floor(150) = 150, so
				// 450 is returned. Only the feature is applied here; worker bonuses are not.
				reductionTime = (int)Mathf.Floor(time * feature.GetIntegratedTimeReduction());
			}

			return time - reductionTime;
		}

		class PortionedProcessDataSupplier : RoomPortionedProcess.IDataSupplier
		{
			readonly WorkshopRoomStateHolder _holder;
			
			public PortionedProcessDataSupplier(WorkshopRoomStateHolder holder)
			{
				_holder = holder;
			}

			/// <summary>
			/// Reads the current craft, so it is valid only while a craft state exists.
			/// </summary>
			public int GetBaseTime()
			{
				return _holder.GetBaseCraftFullDuration();
			}

			public double GetReductionCoefficient()
			{
				double timeReductionCoefficient = BonusCoefficientManager.CalculateCraftTimeReductionCoefficient(_holder._workers);
				
				if (Main.Instance.Session.Features.HasFeature(Feature.CRAFT_TIME_REDUCTION))
				{
					var feature = Main.Instance.Session.Features.GetFeature<TimeReductionFeatureIntegrator>(Feature.CRAFT_TIME_REDUCTION);
					// Worker bonus and feature reduction are added together, for example 0.1 plus
					// 0.25 gives 0.35.
					timeReductionCoefficient += feature.GetIntegratedTimeReduction();
				}

				return timeReductionCoefficient;
			}
		}
	}

}
