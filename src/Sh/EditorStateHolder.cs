/*
 * Records the editor's stack and unstack actions with increasing order numbers, saves them to a
 * binary file under the persistent data path along with the layout of the fake rooms, and reads
 * them back later. The stored actions are turned into server request actions, or replayed onto the
 * rooms manager. `_actions`, `_lastOrder` and `Location` are shared by all of these paths.
 * `LoadSavedState` creates `_actions`, so it must run before any method that reads or adds to that
 * list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Sh.Rooms;
using Sh.ServerInteraction;
using UnityEngine;
using EditorAction = Sh.ServerInteraction.ApplyEditorChangesRequest.Types.EditorAction;
using RoomInfo = Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo;
using StackAction = Sh.ServerInteraction.ApplyEditorChangesRequest.Types.StackAction;
using UnstackAction = Sh.ServerInteraction.ApplyEditorChangesRequest.Types.UnstackAction;

namespace Sh
{
    public class EditorStateHolder
    {
        private RoomsManager _rooms;
        /// <summary>
        /// Pending actions, kept in the order they were added. `SaveState` and `RemoveSavedState`
        /// empty this list.
        /// </summary>
        private List<EditorState.EditorAction> _actions;
        /// <summary>
        /// Highest order number handed out so far. `AddAction` increments it before use, so after a
        /// reset to 0 the first action gets order 1.
        /// </summary>
        private int _lastOrder;

        public EditorStateHolder(RoomsManager rooms)
        {
            _rooms = rooms;
        }

        private static string StateFilePath => Application.persistentDataPath + "/editorState";

        /// <summary>
        /// Per-room layout entries. Filled from the file by `LoadSavedState`, and rebuilt from the
        /// current fake rooms by `ApplyState`.
        /// </summary>
        public IList<EditorState.Room> Location { get; set; }

        public void LoadSavedState()
        {
            // Both collections are reset first, so without a file the holder is empty.
            // `_lastOrder` keeps whatever value it already had.
            _actions = new List<EditorState.EditorAction>();
            Location = new List<EditorState.Room>();

            if (!File.Exists(StateFilePath))
                return;

            _rooms = Game.Instance.Location.Rooms;
            Stream stream = new FileStream(StateFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            IFormatter formatter = new BinaryFormatter {Binder = new StateBinder()};
            var state = (EditorState) formatter.Deserialize(stream);
            stream.Close();
            // A stored null action list leaves the empty list in place.
            _actions = state.Actions ?? _actions;
            // Resumes numbering after the highest stored order. For orders 3, 7 and 5 the result
            // is 7, so the next action gets 8. An empty list falls back to the current
            // `_lastOrder`.
            _lastOrder = _actions.Select(item => item.Order).DefaultIfEmpty(_lastOrder).Max();
            Location = state.Location;
        }

        public void SaveState()
        {
            // The file gets a fresh snapshot of the fake rooms, not the `Location` property.
            EditorState state = new EditorState {Location = CreateLocationState(), Actions = _actions};
            // `FileMode.Create` overwrites any earlier save.
            Stream stream = new FileStream(StateFilePath, FileMode.Create, FileAccess.Write, FileShare.None);
            IFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, state);
            stream.Close();
            // Only the in-memory list is cleared. `_lastOrder` is kept, so later actions go on
            // numbering from where they left off.
            _actions.Clear();
        }

        private static List<EditorState.Room> CreateLocationState()
        {
            return Game.Instance.Location.Rooms.GetFakeRooms()
                .Select(room => new EditorState.Room(room))
                .ToList();
        }

        /// <summary>
        /// Deletes the file and resets the list, the order counter and `Location`. The next action
        /// will get order 1.
        /// </summary>
        public void RemoveSavedState()
        {
            RemoveStateFile();
            _actions.Clear();
            _lastOrder = 0;
            Location = new List<EditorState.Room>();
        }

        public static void RemoveStateFile()
        {
            if (File.Exists(StateFilePath))
                File.Delete(StateFilePath);
        }

        /// <summary>
        /// Every recorded action passes through here, which gives each one a unique order number
        /// that rises by one each time.
        /// </summary>
        private void AddAction(EditorState.EditorAction action)
        {
            _lastOrder++;
            action.SetOrder(_lastOrder);
            _actions.Add(action);
        }

        /// <summary>
        /// Builds one server action per stored action, in list order, with each action's own order
        /// number. An unknown action type throws.
        /// </summary>
        public IList<EditorAction> GetServerValuableActions()
        {
            IList<EditorAction> result = new List<EditorAction>();

            foreach (var action in _actions)
                result.Add(CreateServerAction(action));

            return result;
        }

        /// <summary>
        /// A stack turns several source rooms into one result room.
        /// </summary>
        public void AddStackAction(List<EditorState.Room> sourceRooms, EditorState.Room result)
        {
            var action = new EditorState.EditorAction(sourceRooms, new List<EditorState.Room> {result},
                EditorState.ActionType.STACK);
            AddAction(action);
        }

        /// <summary>
        /// An unstack turns one source room into several result rooms.
        /// </summary>
        public void AddUnstackAction(EditorState.Room source, List<EditorState.Room> sourceRooms)
        {
            var action = new EditorState.EditorAction(new List<EditorState.Room> {source}, sourceRooms,
                EditorState.ActionType.UNSTACK);
            AddAction(action);
        }

        private static EditorAction CreateStackAction(EditorState.EditorAction action)
        {
            // Only the first result entry is used as the stacked room. The unstack slot of the
            // server action is left null.
            var newRoom = CreateRoomInfo(action.ResultList[0]);
            var rooms = action.SourceRooms.Select(CreateRoomInfo).ToList();
            var stack = new StackAction(newRoom, rooms);

            return new EditorAction(action.Order, stack, null);
        }

        private static RoomInfo CreateRoomInfo(EditorState.Room room)
        {
            return new RoomInfo(room.Id, room.Proto.ArticleId, room.Proto.Grade, room.Proto.Size);
        }

        private static EditorAction CreateServerAction(EditorState.EditorAction action)
        {
            switch (action.Type)
            {
                case EditorState.ActionType.STACK:
                    return CreateStackAction(action);
                case EditorState.ActionType.UNSTACK:
                    return CreateUnstackAction(action);
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        private static EditorAction CreateUnstackAction(EditorState.EditorAction action)
        {
            // Only the first source entry is used as the room being split. The stack slot is left
            // null.
            var oldRoom = CreateRoomInfo(action.SourceRooms[0]);
            var rooms = action.ResultList.Select(CreateRoomInfo).ToList();
            var unstack = new UnstackAction(oldRoom, rooms);

            return new EditorAction(action.Order, null, unstack);
        }

        public bool ApplyState()
        {
            // The fake rooms are recorded before `ClearFakes` runs, so their positions survive the
            // clear.
            Location = CreateLocationState();

            _rooms.ClearFakes();

            foreach (var room in _rooms)
            {
                // A room with no entry in Location is left where it is.
                if (!Location.Any(item => item.Id == room.Id))
                    continue;
                // Cannot be null here, because the check above found a match.
                EditorState.Room state = Location.FirstOrDefault(item => item.Id == room.Id);
                Vector3 pos = room.transform.position;
                // Positions are compared after truncating to int. A room at x 4.7, y 2.0 with a
                // stored position of (4, 2) counts as in place and is not moved.
                if (state.Position.X == (int)pos.x && state.Position.Y == (int)pos.y)
                    continue;

                _rooms.InsertRoom(room, state.Position.Pos);
            }

            // Actions are replayed in list order, so each one works on the rooms left by the one
            // before.
            foreach (var action in _actions)
            {
                switch (action.Type)
                {
                    case EditorState.ActionType.STACK:
                        ApplyStack(action);
                        break;
                    case EditorState.ActionType.UNSTACK:
                        ApplyUnstack(action);
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }

            // The method's only return value is true.
            return true;
        }

        /// <summary>
        /// Each result room is given its recorded position if `Location` has one. Otherwise it is
        /// laid out to the right of the source room. With widths 3 and 2, the second room goes at
        /// source + 3 and the third at source + 5.
        /// </summary>
        private void ApplyUnstack(EditorState.EditorAction editorAction)
        {
            EditorState.Room sourceState = editorAction.SourceRooms[0];
            RoomBase sourceRoom = _rooms.GetRoomById(sourceState.Id);
            var time = sourceRoom.GetComponent<RoomState>().CreationTime;

            Vector3 offset = Vector3.zero;

            foreach (var state in editorAction.ResultList)
            {
                var room = DataHelper.GetRoom(state.Proto.ArticleId, state.Proto.Grade, state.Proto.Size);

                var pos = sourceRoom.transform.position + offset;
                if (Location.Any(item => item.Id == state.Id))
                {
                    var tmp = Location.First(item => item.Id == state.Id);
                    pos = tmp.Position.Pos;
                }

                var newRoom = _rooms.CreateNewRoom(room, pos, state.Id);
                // A result room that keeps the source room's id keeps its creation time. Every
                // other result room gets the current server time.
                newRoom.GetComponent<RoomState>().CreationTime = sourceState.Id != newRoom.Id ? GameTime.ServerTime : time;

                var roomStackListeners = newRoom.GetComponents<Rooms.StateListeners.IRoomStackListener>();
                foreach (var binder in roomStackListeners)
                    binder.OnUnstack(sourceRoom, state.Id == sourceState.Id);

                offset += new Vector3(newRoom.GetWidthInMeters(), 0, 0);
            }

            // The source room is removed last, because the loop reads its position and creation
            // time.
            _rooms.RemoveRoom(sourceRoom);
        }

        private void ApplyStack(EditorState.EditorAction editorAction)
        {
            EditorState.Room newRoomState = editorAction.ResultList[0];
            var root = _rooms.GetRoomById(newRoomState.Id);
            // The root room's position is captured before stacking, and the stacked room is moved
            // back to it afterwards.
            Vector3 pos = new Vector3(root.transform.position.x, root.transform.position.y, root.transform.position.z);

            var roomProto = DataHelper.GetRoom(newRoomState.Proto.ArticleId, newRoomState.Proto.Grade,
                newRoomState.Proto.Size);
            RoomBase roomToRemove = _rooms.GetRoomById(newRoomState.Id);
            // Source rooms that can no longer be found are dropped.
            var getRooms = editorAction.SourceRooms.Select(item => _rooms.GetRoomById(item.Id)).ToList()
                .FindAll(item1 => item1 != null);
            // The root is taken out of the member list, so it is not both the root and a member of
            // the stack.
            getRooms.Remove(roomToRemove);
            var info = new RoomsManager.PossibleStackInfo
            {
                root = roomToRemove,
                roomProto = roomProto,
                rooms = getRooms
            };
            
            _rooms.TryStack(info);
            
            _rooms.MoveRoom(roomToRemove, pos);
        }

        public IList<EditorState.EditorAction> GetActions()
        {
            // Returns the live list, so changes made by the caller affect this holder.
            return _actions;
        }

        /// <summary>
        /// Resolves each type name during deserialization. It throws a `SerializationException`
        /// when the type cannot be found or is not on the allowed list.
        /// </summary>
        private sealed class StateBinder : SerializationBinder
        {
            public override System.Type BindToType(string assemblyName, string typeName)
            {
                System.Type type = System.Reflection.Assembly.Load(assemblyName).GetType(typeName, false);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Unexpected type in editor state: " + typeName);
                return type;
            }

            private static bool IsAllowed(System.Type type)
            {
                // An array is allowed when its element type is allowed. Delegates are always
                // refused.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (typeof(System.Delegate).IsAssignableFrom(type))
                    return false;
                if (type.IsGenericType)
                {
                    System.Type definition = type.GetGenericTypeDefinition();
                    // `&&` binds tighter than `||`, so the namespace check applies only to the
                    // branch for `List`'s assembly. A generic type is accepted only if all its
                    // type arguments pass too. `List<EditorState.Room>` passes, while a list of
                    // delegates fails.
                    bool allowedDefinition = definition == typeof(System.Nullable<>)
                                             || definition.Assembly == typeof(EditorState).Assembly
                                             || definition.Assembly == typeof(List<>).Assembly
                                             && definition.Namespace == "System.Collections.Generic";
                    return allowedDefinition && type.GetGenericArguments().All(IsAllowed);
                }

                // A non-generic type must come from the `EditorState` assembly or be a primitive,
                // `string`, `decimal`, `DateTime`, `TimeSpan` or `Guid`.
                return type.Assembly == typeof(EditorState).Assembly
                       || type.IsPrimitive
                       || type == typeof(string)
                       || type == typeof(decimal)
                       || type == typeof(System.DateTime)
                       || type == typeof(System.TimeSpan)
                       || type == typeof(System.Guid);
            }
        }
    }
}
