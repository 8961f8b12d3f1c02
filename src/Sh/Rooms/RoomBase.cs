/*
 * Gives a placed room its geometry, its component lookups and its save path. Init stores the
 * settings proto and id and sizes a box collider. All later width math multiplies cell counts by
 * GameSettings.CellWidth and treats the transform position as the room's bottom-left corner. Typed
 * getters fetch the components that RoomFactory attached to the same GameObject. The owned
 * RoomFurniture is started in Start, rebuilt on every stack or unstack notification and torn down
 * in OnDisable. ToProtobuf builds the base RoomEntry and then lets every IRoomStateHolder
 * component add its own data to it.
 */
using System.Collections.Generic;
using DG.Tweening;
using Sh.Location.AutoClicker;
using Sh.Rooms;
using Sh.Rooms.Gemstomes;
using Sh.Rooms.SpellFactory;
using Sh.Rooms.StateListeners;
using Sh.ServerInteraction;
using Sh.Utils.Log;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Sh.Rooms
{
    public class RoomBase : MonoBehaviour, IRoomStackListener
    {
        public Settings.Room Room { get; private set; }
        public int Id { get; private set; }
        
        /// <summary>
        /// Arsenal rooms show one grade less, never below 1: grade 3 shows 2, and grade 1 shows
        /// Mathf.Max(1, 0) = 1.
        /// </summary>
        public int GradeToDisplay
        {
            get
            {
                return ShouldDisplayGradeDecreasedByOne() ? 
                    Mathf.Max(1, Room.Grade - 1) :
                    Room.Grade;
            }
        }

        /// <summary>
        /// Created in the constructor, so it already exists when Start, OnStack, OnUnstack or
        /// OnDisable reach it.
        /// </summary>
        private readonly RoomFurniture _furniture;
        /// <summary>
        /// Invoked only through DispatchRefresh, which does nothing while no handler is subscribed.
        /// </summary>
        public System.Action RefreshRoom;

        public RoomBase()
        {
            _furniture = new RoomFurniture(this);
        }

        public bool ShouldDisplayGradeDecreasedByOne()
        {
            return Room.Type == Settings.Room.Types.Type.ARSENAL;
        }

        private void Start()
        {
            _furniture.Start();
        }

        /// <summary>
        /// Must run before any member that reads Room or Id. An existing BoxCollider is reused
        /// rather than a second one being added.
        /// </summary>
        public void Init(Settings.Room roomProto, int id)
        {
            Room = roomProto;
            Id = id;
            var collider = gameObject.GetComponent<BoxCollider>();
            if (collider == null)
            {
                collider = gameObject.AddComponent<BoxCollider>();
            }

            // Example: CellSize 2 gives a box 2 * CellWidth wide, RoomHeight tall and 0.1 deep.
            collider.size = new Vector3(roomProto.CellSize * GameSettings.CellWidth, GameSettings.RoomHeight, 0.1f);
            // Centering at half width and half height puts the box's lower-left corner at the
            // transform, matching ContainsPoint and GetRectInMeters. The z center equals the 0.1
            // depth.
            collider.center = new Vector3(collider.size.x / 2,
                collider.size.y / 2,
                collider.size.z);
        }

        /// <summary>
        /// A stack of rooms counts as one wide room: CellSize 3 with StackSize 2 gives 6 cells.
        /// </summary>
        public int GetWidthInCells()
        {
            return Room.CellSize * Room.StackSize;
        }

        public float GetWidthInMeters()
        {
            return GetWidthInCells() * GameSettings.CellWidth;
        }

        public Rect GetRectInMeters()
        {
            var point = transform.position;
            return new Rect(point.x, transform.position.y, GetWidthInMeters(), GameSettings.RoomHeight);
        }
        
        public Vector2 GetSizeInMeters()
        {
            return new Vector2(GetWidthInMeters(), GameSettings.RoomHeight);
        }

        /// <summary>
        /// Check if room contains a point. Ignores z.
        /// </summary>
        public bool ContainsPoint(Vector3 position)
        {
            // The bounds are inclusive on all four edges, measured from the transform as the
            // bottom-left corner. A point exactly at x + width or y + RoomHeight still counts as
            // inside.
            if (transform.position.y > position.y)
            {
                return false;
            }

            if (transform.position.y + GameSettings.RoomHeight < position.y)
            {
                return false;
            }

            if (transform.position.x > position.x)
            {
                return false;
            }
            
            if (transform.position.x + GetWidthInMeters() < position.x)
            {
                return false;
            }

            return true;
        }

        public Vector3 GetCenter()
        {
            var pos = transform.position;
            // z is always 0, whatever the transform's z is.
            return new Vector3(
                pos.x + GetWidthInMeters() / 2,
                transform.position.y + GameSettings.RoomHeight / 2,
                0f);
        }

        public RoomFurniture GetFurniture()
        {
            return _furniture;
        }

        /// <summary>
        /// Stacking changes this room's width and neighbours, so doors and lights are recomputed.
        /// The stacked list itself is not used.
        /// </summary>
        public void OnStack(List<RoomBase> stackedRooms)
        {
            _furniture.UpdateFurniture();
        }

        public void OnUnstack(RoomBase unstackedRoom, bool isSource)
        {
            _furniture.UpdateFurniture();
        }

        public WorkersContainer GetWorkers()
        {
            return GetComponent<WorkersContainer>();
        }

        public LivingRoomStateHolder GetLivingRoom()
        {
            return GetComponent<LivingRoomStateHolder>();
        }

        public TreasureStorage GetTreasureStorage()
        {
            return GetComponent<TreasureStorage>();
        }

        public RoomResourceProducer GetResourceProducer()
        {
            return GetComponent<RoomResourceProducer>();
        }

        private void OnDisable()
        {
            _furniture.Cleanup();
        }

        public TrainingRoomStateHolder GetTraining()
        {
            return GetComponent<TrainingRoomStateHolder>();
        }

        public WorkshopRoomStateHolder GetWorkshop()
        {
            return GetComponent<WorkshopRoomStateHolder>();
        }

        public SpellFactoryRoom GetSpellFactory()
        {
            return GetComponent<SpellFactoryRoom>();
        }
        
        public SpellUpgradeFactoryRoom GetSpellUpgradeFactory()
        {
            return GetComponent<SpellUpgradeFactoryRoom>();
        }

        public IAutoClickerTarget GetAutoClickerTarget()
        {
            return GetComponent<IAutoClickerTarget>();
        }

        public BuildStateHolder GetBuildState()
        {
            return GetComponent<BuildStateHolder>();
        }

        /// <summary>
        /// False when no BuildStateHolder is attached. RoomFactory adds that component only through
        /// LoadDynamicComponents, not from the per-type lists.
        /// </summary>
        public bool IsUnderConstruction()
        {
            var state = GetBuildState();
            return state != null && state.UnderConstruction();
        }

        /// <summary>
        /// True only while construction runs with build type CONSTRUCT. Other build types return
        /// false.
        /// </summary>
        public bool IsBuildingFirstGrade()
        {
            var state = GetBuildState();
            return state != null && state.UnderConstruction() && state.GetBuildType() == RoomEntry.Types.BuildType.CONSTRUCT;
        }

        /// <summary>
        /// int.MaxValue means that no throne level was found. Upgrading is allowed only with a next
        /// grade, a throne level below that value and no construction in progress.
        /// </summary>
        public bool CanGrade()
        {
            var hasNextGrade = DataHelper.HasNextGrade(Room);
            var throneLevelForUpgrade = int.MaxValue;
            if (hasNextGrade)
            {
                // The next grade is looked up with the same room id and stack size, one grade
                // higher.
                var nextGradeProto = DataHelper.GetRoom(Room.Id, Room.Grade + 1, Room.StackSize);
                throneLevelForUpgrade = ThroneRoomSettings.GetFirstValidThroneLevelForUpgradeRoom(nextGradeProto.Id, nextGradeProto.Grade);
            }

            return hasNextGrade && throneLevelForUpgrade < int.MaxValue && !IsUnderConstruction();
        }
        
        public void DispatchRefresh()
        {
            if (RefreshRoom != null)
            {
                RefreshRoom();
            }
        }

        public RoomState GetState()
        {
            return GetComponent<RoomState>();
        }

        /// <summary>
        /// This is the same Arsenal grade-1 case for which GradeToDisplay shows 1.
        /// </summary>
        public bool IsBroken()
        {
            return (Room.Type == Settings.Room.Types.Type.ARSENAL 
                    && Room.Grade == 1);
        }

        /// <summary>
        /// Expects a RoomState component. RoomFactory puts RoomState in every type list, including
        /// the reduced set kept for non-normal locations. Build data is written only while
        /// construction is running; otherwise that argument is null.
        /// </summary>
        private RoomEntry RoomToSerializeBase()
        {
            var state = GetComponent<RoomState>();
            var buildState = GetBuildState();
            return new RoomEntry(
                Id,
                Room.Id,
                Room.StackSize,
                Room.Grade,
                LocationUtils.GetLogicalX(transform.position.x),
                LocationUtils.GetLogicalY(transform.position.y), 
                state.CreationTime,
                buildState != null && buildState.UnderConstruction() ? buildState.Save() : null);
        }

        /// <summary>
        /// Base fields are filled first. Then each IRoomStateHolder on the object writes its part
        /// into the same entry.
        /// </summary>
        public RoomEntry ToProtobuf()
        {
            var roomEntry = RoomToSerializeBase();
            var stateHolders = GetComponents<IRoomStateHolder>();
            foreach (var stateHolder in stateHolders)
            {
                stateHolder.Save(roomEntry);
            }
            return roomEntry;
        }
    }
}
