/*
 * Runs at most one craft-piece diffuse per room, with _diffuseState set to null when there is
 * none. StartDiffuse creates the state, UpdateGameTime polls it and raises OnDiffuseStateChanged
 * when it completes, and CollectRewards clears it. Worker, clothes and feature callbacks
 * recalculate the completed portion before such changes take effect. Save and Load persist the
 * state through the GemstoneRoomEntry extension. InitWithRoomProto must set _workers before Load
 * or StartDiffuse builds a state, since both pass _workers in.
 */
using Sh.Units;
using Sh.UnityUI.LocationObjectsElements;
using Sh.ServerInteraction;
using Sh.Rooms.StateListeners;
using UnityEngine;
using System.Collections.Generic;
using Sh.Settings;
using System;

namespace Sh.Rooms.Gemstomes
{
    public class GemstonesRoom : TimeDependedBehaviour, IRoomStateHolder, IAforeWorkerListener, IWorkerClothesListener, ILocationFeaturesStateListener
    {
        private WorkersContainer			    _workers;

        private AnchoredUiObjectWithComponent<RoomCompleteCraftGraphicsHolder> _display;

        /// <summary>
        /// Null means no diffuse. A non-null state that is complete means it is waiting for
        /// collection.
        /// </summary>
        private GemstonesRoomDiffuseState _diffuseState;

        internal event Action OnDiffuseStateChanged;
        public RoomBase BaseRoom { get; private set; }

        /// <summary>
        /// Ignored while any state exists, including a finished one that has not been collected.
        /// The first portion starts at the current server time with 0 progress.
        /// </summary>
        public void StartDiffuse(IList<GemstoneRoomEntry.Types.CraftPieceCount> craftPieces, ResourcesCollection rewards)
        {
            if (HasActiveDiffuseElements())
            {
                return;
            }

            GemstoneRoomEntry.Types.DiffuseState state =
                new GemstoneRoomEntry.Types.DiffuseState(new RoomProcessPortion(GameTime.ServerTime, 0), rewards.ToData(), craftPieces);
            _diffuseState = new GemstonesRoomDiffuseState(state, _workers);

            if (OnDiffuseStateChanged != null)
            {
                OnDiffuseStateChanged();
            }
        }

        /// <summary>
        /// True only for a finished diffuse that has not been collected yet.
        /// </summary>
        internal bool CanCollectDust()
        {
            return HasActiveDiffuseElements() && _diffuseState.IsComplete();
        }

        /// <summary>
        /// Clears the state without checking for completion; no reward is granted here.
        /// </summary>
        internal void CollectRewards()
        {
            _diffuseState = null;

            if (OnDiffuseStateChanged != null)
            {
                OnDiffuseStateChanged();
            }
        }
        
        /// <summary>
        /// Precondition: a diffuse state exists. This also applies to GetRealDiffuseSecondsLeft,
        /// GetCraftPieces and GetDiffuseRewards.
        /// </summary>
        internal int GetRealDiffuseFullDuration()
        {
            return _diffuseState.GetRealFullTime();
        }

        internal int GetRealDiffuseSecondsLeft()
        {
            return _diffuseState.GetRealLeftTime();
        }

        internal bool IsDiffusePerformed()
        {
            return _diffuseState != null && !_diffuseState.IsComplete();
        }

        protected override void Awake()
        {
            base.Awake();
            BaseRoom = gameObject.GetComponent<RoomBase>();
        }

        private void Start()
        {
            // The progress bar manager is added in Start, after Awake has set BaseRoom.
            gameObject.AddComponent<GemstonesRoomProgressBarManager>().Init(this);
        }        

        private void SetBuildState()
        {
            if (_display == null)
            {
                return;
            }

            _display.Destroy();
            _display = null;
        }

        internal IList<GemstoneRoomEntry.Types.CraftPieceCount> GetCraftPieces()
        {
            return _diffuseState.CraftPieces;
        }

        internal IList<Reward> GetDiffuseRewards()
        {
            return _diffuseState.Rewards;
        }

        public void Load(RoomEntry roomEntry)
        {
            if (roomEntry.HasBuildState)
            {
                SetBuildState();
            }

            // When the extension is missing, the error is logged and any previous _diffuseState is
            // kept.
            GemstoneRoomEntry gemstonesRoomEntry = roomEntry.GetExtension(GemstoneRoomEntry.Ext);
            if (gemstonesRoomEntry == null)
            {
                Sh.Utils.Log.Logger.Error("GemstonesRoomEntry is null!");
                return;
            }

            _diffuseState = !gemstonesRoomEntry.HasDiffuseState
                ? null
                : new GemstonesRoomDiffuseState(gemstonesRoomEntry.DiffuseState, _workers);
        }

        public void Save(RoomEntry builder)
        {
            // A null diffuse state is saved when there is no diffuse.
            GemstoneRoomEntry state = new GemstoneRoomEntry(
                !HasActiveDiffuseElements() ? null : _diffuseState.Save());
            builder.SetExtension(GemstoneRoomEntry.Ext, state);
        }

        public bool HasActiveDiffuseElements()
        {
            return _diffuseState != null;
        }

        public void InitWithRoomProto(Settings.Room roomProto)
        {
            _workers = GetComponent<RoomBase>().GetWorkers();
            if (_workers == null)
            {
                Sh.Utils.Log.Logger.Error("GemstonesRoom InitWithRoomProto no workers");
            }
        }

        /// <summary>
        /// Once the state is complete, IsDiffusePerformed turns false, so the event fires only on
        /// the tick where completion is first detected.
        /// </summary>
        public override void UpdateGameTime()
        {
            if (IsDiffusePerformed())
            {
                _diffuseState.CheckForComplete();
                if (_diffuseState.IsComplete())
                {
                    if (OnDiffuseStateChanged != null)
                    {
                        OnDiffuseStateChanged();
                    }
                }
            }
        }

        private static readonly List<LocationFeature.Types.FeatureType> DependedLocationFeatureTypes = new List<LocationFeature.Types.FeatureType>()
        {
            LocationFeature.Types.FeatureType.CRAFT_PIECE_DIFFUSE_TIME_REDUCTION
        };

        /// <summary>
        /// Called only from the before-change callbacks, so the portion is recalculated while the
        /// old workers, clothes and features are still in place.
        /// </summary>
        private void RecalculateCompletedPortionIfNeeded()
        {
            if (IsDiffusePerformed())
            {
                _diffuseState.RecalculatePortion();
            }
        }

        public void OnAddWorkerAfore(Unit unit)
        {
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

        /// <summary>
        /// Left empty because the recalculation already happened in OnBeforeClothesChanged.
        /// </summary>
        public void OnAfterClothesChanged(Unit unit)
        {
        }

        public IList<LocationFeature.Types.FeatureType> GetTypesToListen()
        {
            return DependedLocationFeatureTypes;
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

        /// <summary>
        /// The price uses the base time left, not the reduced real time. It returns 0 with an error
        /// when no diffuse is running.
        /// </summary>
        public int GetForcePriceInDiamonds()
        {
            if (!IsDiffusePerformed())
            {
                Sh.Utils.Log.Logger.Error("GemstonesRoom.GetForcePriceInDiamonds no diffuse performed");
                return 0;
            }

            return MoneyUtils.GetDiamondsToForce(_diffuseState.GetBaseLeftTime(),
                ProcessTimeCost.Types.ProcessType.CRAFT_PIECE_DIFFUSE_PROCESS);
        }
    }
}
