/*
 * Runs an edit mode for the location's rooms. The real rooms are pulled out of the layout and
 * replaced by fake copies, made through RoomsManager, which the player moves, extracts, stacks and
 * unstacks. Open records every real room's position, loads any saved editor layout and rebuilds
 * the fakes with CreateFakeRooms. That rebuild matches saved rooms to real rooms by an
 * article_grade key, then by recorded unstack actions, and extracts whatever is left unmatched.
 * Edits only set _dirty, and the next Update recomputes reachability, furniture and the extracted
 * list together. Close saves the fake layout and puts the real rooms back, while TryToApply
 * validates the layout and sends it to the server; Open must run first because it creates _rooms,
 * _stateHolder and _storedPositions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.LocationState;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.LocationObjectsElements;
using Sh.UnityUI.Screens;
using Sh.Utils.Log;
using Sh.Units;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    public class LocationEditor
    {
        /// <summary>
        /// Raised last in Close, after the editor state is saved, the real rooms are restored and
        /// the hidden layers are shown again.
        /// </summary>
        public event Action OnClose;

        public bool IsActive { get; private set; }
        /// <summary>
        /// Assigned by Open, and Update dereferences it, so Update must not run before the editor
        /// has been opened.
        /// </summary>
        public LocationEditorScreen Screen { get; set; }

        private readonly IMutableScreenManager _screenManager;

        /// <summary>
        /// Hidden by Open and shown again by Close, so these two calls must stay paired.
        /// </summary>
        private readonly string[] _layersToHide = { LayersHelper.LayerCharacters, LayersHelper.LayerLocationUi };

        /// <summary>
        /// Maps each real room id to its world position at the moment it was extracted.
        /// RestoreOriginalRooms, RestoreFakeRooms and the rebuild fallbacks index it by id, and the
        /// dictionary indexer throws if an id is missing.
        /// </summary>
        private Dictionary<int, Vector3> _storedPositions;
        private RoomsManager _rooms;

        /// <summary>
        /// Fake rooms currently judged unreachable; each one has an overlay on the editor canvas
        /// created by SetRoomAvailable.
        /// </summary>
        private readonly List<RoomBase> _notAvailableRooms = new List<RoomBase>();

        private EditorStateHolder _stateHolder;

        /// <summary>
        /// Starts true so that the first Update after opening performs a full refresh.
        /// </summary>
        private bool _dirty = true;

        public LocationEditor(IMutableScreenManager screenManager)
        {
            IsActive = false;
            _screenManager = screenManager;
        }

        /// <summary>
        /// The flag is cleared before the work, so a call that marks the editor dirty again during
        /// this pass schedules another pass. The order is reachability, then furniture, then
        /// handing the screen every fake room that lies outside the location bounds, which are the
        /// extracted ones.
        /// </summary>
        public void Update()
        {
            if (!_dirty) {
                return;
            }

            _dirty = false;

            UpdateRoomsAvailability();
            UpdateFurnitures();
            Screen.UpdateExtractedRooms(_rooms.GetFakeRooms().FindAll(room => !LocationUtils.InLocationBounds(room)));
        }

        /// <summary>
        /// The order matters here. The fake layout is saved before RestoreOriginalRooms clears the
        /// fakes, and construction completes against the real rooms. The saved layout is then
        /// reloaded and the fakes rebuilt. The rebuilt fake with the completed room's id then gets
        /// a stacking attempt.
        /// </summary>
        public void OnConstructionComplete(RoomBase room, RoomEntry.Types.BuildType buildType, bool instant)
        {
            _stateHolder.SaveState();
            RestoreOriginalRooms();
            RoomBase completeConstruction = _rooms.CompleteConstruction(room, buildType, instant);
            _stateHolder.LoadSavedState();
            CreateFakeRooms();
            RoomBase fakeRoomById = _rooms.GetFakeRoomById(completeConstruction.Id);
            if (fakeRoomById != null) {
                TryToStackRoom(fakeRoomById);
            }
            _dirty = true;
            Game.Instance.Location.StateManager.SetState(new EditorStateDefault());
        }

        /// <summary>
        /// Records the current position of every real room and extracts it without logging. Each
        /// fake is then reinserted at fakePositions[id], so every fake id must be a key in that
        /// dictionary.
        /// </summary>
        private void ReturnToEditor(Dictionary<int, Vector3> fakePositions)
        {
            _storedPositions.Clear();
            _rooms.ToList()
                .ForEach(item => {
                    _storedPositions[item.Id] = item.transform.position;
                    ExtractRoom(item, true, true);
                });
            _rooms.GetFakeRooms().ForEach(item => InsertRoom(item, fakePositions[item.Id], false, false, false));
        }

        /// <summary>
        /// Runs the setup in a fixed order: manager and state holder, position store, active flag,
        /// default editor state, screen, hidden layers, saved state, editor flag, and finally the
        /// fake rebuild.
        /// </summary>
        public void Open()
        {
            Logger.Log("EDITOR ACTION: OPEN");

            _rooms = Game.Instance.Location.Rooms;
            _stateHolder = new EditorStateHolder(_rooms);

            _storedPositions = new Dictionary<int, Vector3>();

            IsActive = true;
            VibroHelper.Vibrate(VibroPattern.LIGHT_SHORT);

            Game.Instance.Location.SetState(new EditorStateDefault());
            Screen = _screenManager.ShowScreen<LocationEditorScreen>();

            Game.Instance.CameraNavigator.HideLayers(_layersToHide);

            // Must come before CreateFakeRooms, which reads _stateHolder.Location to decide
            // whether there is a saved layout to reconcile.
            _stateHolder.LoadSavedState();
            Game.Instance.Location.SetEditorState(true);
            CreateFakeRooms();
        }

        public void Close()
        {
            Logger.Log("EDITOR ACTION: CLOSE");

            IsActive = false;
            // Saving has to happen before RestoreOriginalRooms, because that call clears every
            // fake and the layout would otherwise be lost for the next Open.
            _stateHolder.SaveState();
            RestoreOriginalRooms();

            Game.Instance.Location.SetState(MainStateDefault.Instance);
            Game.Instance.Location.SetEditorState(false);
            Game.Instance.CameraNavigator.ShowLayers(_layersToHide);

            // Cleared only after the restore, because RestoreOriginalRooms reads these positions.
            _storedPositions.Clear();

            if (OnClose != null) {
                OnClose();
            }
        }

        /// <summary>
        /// Only fakes inside the location bounds are extracted. Each extraction passes onStart
        /// false, so the editor is marked dirty.
        /// </summary>
        public void ExtractAllRooms()
        {
            Logger.Log("EDITOR ACTION: EXTRACT ALL ROOM");

            foreach (var room in _rooms.GetFakeRooms()) {
                if (LocationUtils.InLocationBounds(room)) {
                    ExtractRoom(room, false, false);
                }
            }
        }

        /// <summary>
        /// Refreshes first so that _notAvailableRooms reflects the current layout before it is
        /// checked.
        /// </summary>
        public void TryToApply()
        {
            if (_dirty) {
                Update();
            }

            // Applying needs every fake to be reachable and inside the bounds. The "Applied"
            // message is shown before ApplyState runs, and the server command is sent and the
            // saved state dropped only when ApplyState returns true.
            if (_notAvailableRooms.Any()) {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.LocationEditor.Alert.CantApplyWhileHasNotAvailableRooms"));
            } else if (_rooms.GetFakeRooms().Any(room => !LocationUtils.InLocationBounds(room))) {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.LocationEditor.Alert.CantApplyWhileNotAllRoomsUsed"));
            } else {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.LocationEditor.Alert.Applied"));
                if (_stateHolder.ApplyState()) {
                    SendSaveEditorChangesCommand();
                    _stateHolder.RemoveSavedState();
                }
                // The fakes are rebuilt from the applied state in either case.
                CreateFakeRooms();
                UpdateFurnitures();
            }
        }

        private void SendSaveEditorChangesCommand()
        {
            // Every real room is sent in its protobuf form, not the fakes.
            var rooms = new List<RoomEntry>();

            foreach (var room in _rooms) {
                rooms.Add(room.ToProtobuf());
            }

            // Pairs each working unit with its room id, then groups the pairs by room. For
            // example, units 7 and 9 working in room 3 become one entry (3, [7, 9]), and units
            // with no working room are left out.
            var roomToWorkers =
                Game.Instance.Location.Units
                    .Where(unit => (unit.GetWorker().CurrentWorkingRoom != null))
                    .Select(unit =>
                        new KeyValuePair<int, int>(unit.GetWorker().CurrentWorkingRoom.GetRoom().Id, unit.Id))
                    .GroupBy(roomToWorker => roomToWorker.Key, roomToWorker => roomToWorker.Value)
                    .Select(roomToWorkers =>
                        new ApplyEditorChangesRequest.Types.RoomToWorkers(roomToWorkers.Key, roomToWorkers.ToList()))
                        ;

            var request = new ExtendedGameRequest<ApplyEditorChangesRequest>(BaseRequest.Types.Type.APPLY_EDITOR_CHANGES,
                ApplyEditorChangesRequest.Cmd,
                new ApplyEditorChangesRequest(rooms,
                    new List<ApplyEditorChangesRequest.Types.RoomToWorkers>(roomToWorkers),
                    _stateHolder.GetServerValuableActions()));
            ServerConnector.Instance.Send(request);
        }

        /// <summary>
        /// Drops all fakes and reinserts each real room at its stored position. The insert is
        /// called without stacking, logging or per-room dirty marking, and the flag is set once at
        /// the end.
        /// </summary>
        public void RestoreOriginalRooms()
        {
            _rooms.ClearFakes();

            foreach (var room in _rooms) {
                InsertRoom(room, _storedPositions[room.Id], false, false, false);
            }

            _dirty = true;
        }

        /// <summary>
        /// Discards the saved state and resets the fakes to mirror the real layout. Each fake that
        /// matches a real room is kept and moved back to that room's stored position if needed. A
        /// real room with no matching fake gets a new fake at its stored position. Fakes that
        /// matched no real room are removed at the end.
        /// </summary>
        public void RestoreFakeRooms()
        {
            Logger.Log("EDITOR ACTION: RESTORE ORIGINAL ROOMS");

            _stateHolder.RemoveSavedState();

            // Snapshot of the fakes taken before any are created here, so fakes created in the
            // loop are never candidates for deletion.
            var fakeForDel = _rooms.GetFakeRooms().Select(item => item).ToList();

            using (var roomsOfIterator = _rooms.GetEnumerator()) {
                while (roomsOfIterator.MoveNext()) {
                    var room = roomsOfIterator.Current;

                    var position = _storedPositions[room.Id];

                    // Both the id and the Room must match. A fake with the right id but a
                    // different Room counts as no match, so a new fake is created and the old one
                    // stays marked for deletion.
                    var fake = _rooms.GetFakeRooms().Find(item => item.Id == room.Id && item.Room.Equals(room.Room));
                    if (fake == null) {
                        fake = _rooms.CreateFakeRoom(room, position);
                        if (fake.GetState().OriginalIsUnderConstruction) {
                            fake.gameObject.AddComponent<LocationEditorBuildAnimation>();
                        }
                        continue;
                    }

                    fakeForDel.Remove(fake);
                    // Matching fakes already at the stored position need no change, and they skip
                    // the build animation below.
                    if (position.Equals(fake.transform.position))
                        continue;

                    // A fake that is in the location graph is moved, and one that is not is
                    // inserted.
                    if (_rooms.LocationGraph.ContainsRoom(fake)) {
                        _rooms.MoveRoom(fake, position);
                    } else {
                        _rooms.InsertRoom(fake, position);
                    }

                    if (fake.GetState().OriginalIsUnderConstruction) {
                        fake.gameObject.AddComponent<LocationEditorBuildAnimation>();
                    }
                }
            }

            foreach (var fake in fakeForDel) {
                _rooms.RemoveFake(fake);
            }

            _dirty = true;
        }

        private void UpdateFurnitures()
        {
            foreach (var room in _rooms.GetFakeRooms()) {
                room.GetFurniture().UpdateFurniture();
            }
        }

        /// <summary>
        /// Uses the same predicate as StartPlacingRoom, so callers can check with this method
        /// first, since StartPlacingRoom throws when nothing matches.
        /// </summary>
        public bool HasExtractedRoomWithProto(Room roomProto, bool isUnderConstruction)
        {
            return _rooms.GetFakeRooms()
                .Any(item => item.Room.Equals(roomProto)
                             && !LocationUtils.InLocationBounds(item)
                             && item.IsUnderConstruction() == isUnderConstruction);
        }

        /// <summary>
        /// Picks the first extracted fake, meaning one outside the bounds, with an equal Room and
        /// the same construction flag. It then switches the location into placing mode for that
        /// fake.
        /// </summary>
        public void StartPlacingRoom(Room roomProto, bool isUnderConstruction)
        {
            var extracted = _rooms.GetFakeRooms().Find(item => item.Room.Equals(roomProto)
                                                               && !LocationUtils.InLocationBounds(item)
                                                               && item.IsUnderConstruction() == isUnderConstruction);

            if (extracted == null) {
                throw new Exception($"Can't find room with roomProto {roomProto}");
            }

            if (extracted.GetState().OriginalIsUnderConstruction) {
                extracted.gameObject.AddComponent<LocationEditorBuildAnimation>();
            }

            Game.Instance.Location.SetState(new EditorStatePlaceRoom(extracted));
        }

        /// <summary>
        /// When tryStack is set, the room is merged with neighbours after insertion.
        /// refreshAndAddAction only controls whether _dirty is set; no action is recorded here.
        /// </summary>
        public void InsertRoom(RoomBase room, Vector3 position, bool tryStack, bool refreshAndAddAction, bool needLog = true)
        {
            if (needLog) {
                Logger.Log(
                    $"EDITOR ACTION: ROOM INSERTED - room id -- {room.Id} article -- {room.Room.Id} stack -- {room.Room.StackSize} grade -- {room.Room.Grade} position -- {position}");
            }

            InnerInsertRoom(room, position);
            if (tryStack) {
                TryToStackRoom(room);
            }

            if (!refreshAndAddAction) {
                return;
            }

            _dirty = true;
        }

        /// <summary>
        /// onStart true skips dirty marking. Rebuild paths use it because they extract many rooms
        /// in one pass.
        /// </summary>
        public void ExtractRoom(RoomBase room, bool onStart, bool needLog = true)
        {
            if (needLog) {
                Logger.Log(
                    $"EDITOR ACTION: ROOM EXTRACTED - room id -- {room.Id} article -- {room.Room.Id} stack -- {room.Room.StackSize} grade -- {room.Room.Grade}");
            }

            InnerExtractRoom(room);

            if (onStart) {
                return;
            }

            _dirty = true;
        }

        /// <summary>
        /// Replaces a stacked fake with StackSize size-1 fakes at the same position, all extracted.
        /// Only the first piece passes the original id; the rest pass 0. For example, a stack of 3
        /// with id 12 yields pieces created with ids 12, 0 and 0. The source snapshot is taken
        /// before removal so the recorded action describes the original stack.
        /// </summary>
        public void UnstackRoom(RoomBase room)
        {
            var newRoom = _rooms.GetRoomWithSize(room.Room, 1);
            var position = room.transform.position;

            var id = room.Id;

            var sourceRoom = new EditorState.Room(room);

            var resultedRooms = new List<EditorState.Room>();

            _rooms.RemoveFake(room);

            for (var idx = 0; idx < room.Room.StackSize; idx++) {
                var fakeRoomId = idx == 0 ? id : 0;

                var fakeRoom = _rooms.CreateFakeRoom(newRoom, position, fakeRoomId);

                resultedRooms.Add(new EditorState.Room(fakeRoom));

                _rooms.ExtractRoom(fakeRoom);
            }

            _stateHolder.AddUnstackAction(sourceRoom, resultedRooms);

            _dirty = true;
        }

        /// <summary>
        /// The room at the origin is the centre. A fake is available only if it is that centre room
        /// or a path runs from the centre to it. With no room at the origin, every fake is marked
        /// unavailable.
        /// </summary>
        private void UpdateRoomsAvailability()
        {
            var centerRoom = _rooms.GetInPosition(new Vector3(0, 0, 0));
            var hasCenterRoom = centerRoom != null;

            foreach (var source in _rooms.GetFakeRooms()) {
                var isReachable = centerRoom == source || (hasCenterRoom && IsReachable(centerRoom, source));
                SetRoomAvailable(source, isReachable);
            }

            // Drops entries for rooms that are no longer fakes, for example after a stack or
            // unstack replaced them.
            _notAvailableRooms
                .RemoveAll(item => !_rooms.GetFakeRooms().Contains(item));
        }

        /// <summary>
        /// Measures between the horizontal centres of the two rooms at their own heights, with z
        /// fixed at 1. For example, a room at x=4 that is 6 m wide gives the point x=7. A null path
        /// means the room is unreachable.
        /// </summary>
        private bool IsReachable(RoomBase from, RoomBase to)
        {
            var sourcePoint = new Vector3(from.transform.position.x + from.GetWidthInMeters() / 2,
                from.transform.position.y, 1);
            var targetPoint = new Vector3(to.transform.position.x + to.GetWidthInMeters() / 2,
                to.transform.position.y, 1);
            return _rooms.LocationGraph.GetPath(sourcePoint, targetPoint) != null;
        }

        /// <summary>
        /// Safe to call repeatedly in either direction, because the membership checks stop
        /// duplicate overlays and duplicate removals. The overlay name combines the GameObject name
        /// and the id, so Find can locate that same overlay again later.
        /// </summary>
        private void SetRoomAvailable(RoomBase room, bool available)
        {
            var uiObjectRoomName = $"InvalidPosition_{room.name}_{room.Id}";
            if (available) {
                if (!_notAvailableRooms.Contains(room)) {
                    return;
                }

                var go = UIUtils.LocationEditorUICanvas.transform.Find(uiObjectRoomName);
                if (go != null) {
                    UnityEngine.Object.Destroy(go.gameObject);
                }

                _notAvailableRooms.Remove(room);
                return;
            }

            if (_notAvailableRooms.Contains(room)) {
                return;
            }

            var sliderGO = Main.Instance.GuiFactory.CreateAnchoredUiObject<RoomNotEnoughEnergyGraphicsHolder>();
            sliderGO.FitInRoom(UIUtils.LocationEditorUICanvas, room);
            sliderGO.GetComponent().gameObject.name = uiObjectRoomName;

            _notAvailableRooms.Add(room);
        }

        private void CreateFakeRooms()
        {
            // An empty saved layout means every real room simply gets a fake copy in place, and
            // the reconciliation below is skipped.
            var withoutState = _stateHolder.Location.Count == 0;

            var articleToSize = new Dictionary<string, int>();
            var realRooms = new Dictionary<string, IList<RoomBase>>();

            ExtractRealRooms(withoutState, articleToSize, realRooms);
            if (withoutState) {
                return;
            }

            var notExposedRooms = new Dictionary<string, IList<EditorState.Room>>();
            // Starts with every real room keyed by id. Each identification stage removes the rooms
            // it accounts for, and ExtractRestAndRemoveActions handles what remains. ToDictionary
            // throws on duplicate ids.
            var notIdentifiedRealRooms = _rooms.ToDictionary(realRoom => realRoom.Id, realRoom => realRoom);

            IndentifySimpleAndStacked(articleToSize, realRooms, notIdentifiedRealRooms, notExposedRooms);

            // This list is pruned in place by the later stages.
            var actions = _stateHolder.GetActions();

            IndentifyUnstacked(realRooms, actions, notExposedRooms, notIdentifiedRealRooms);

            ExtractRestAndRemoveActions(notIdentifiedRealRooms, actions, notExposedRooms);
            _rooms.GetFakeRooms().ForEach(item => item.GetFurniture().UpdateFurniture());
        }

        /// <summary>
        /// Stores every real room's position and extracts it without logging or dirty marking.
        /// Rooms are grouped by article and grade; for example, article 5 at grade 2 gets the key
        /// "5_2". articleToSize sums the stack sizes per key, so stacks of 2 and 1 give 3.
        /// </summary>
        private void ExtractRealRooms(bool withoutState, Dictionary<string, int> articleToSize,
            Dictionary<string, IList<RoomBase>> realRooms)
        {
            foreach (var realRoom in _rooms) {
                _storedPositions[realRoom.Id] = realRoom.transform.position;
                ExtractRoom(realRoom, true, false);
                if (withoutState) {
                    var fakeWithoutState = _rooms.CreateFakeRoom(realRoom, _storedPositions[realRoom.Id]);
                    if (fakeWithoutState.GetState().OriginalIsUnderConstruction) {
                        fakeWithoutState.gameObject.AddComponent<LocationEditorBuildAnimation>();
                    }

                    continue;
                }

                var key = realRoom.Room.Id + "_" + realRoom.Room.Grade;
                if (!articleToSize.ContainsKey(key)) {
                    articleToSize.Add(key, 0);
                }

                articleToSize[key] += realRoom.Room.StackSize;

                IList<RoomBase> rooms;
                if (realRooms.ContainsKey(key)) {
                    rooms = realRooms[key];
                } else {
                    rooms = new List<RoomBase>();
                    realRooms.Add(key, rooms);
                }

                rooms.Add(realRoom);
            }
        }

        /// <summary>
        /// Handles each saved room only while its key still has enough real capacity. An exact
        /// match is a real room with the same id and the same stack size, and a fake is built at
        /// the saved position and id. Otherwise, a real room with the same id but a smaller stack
        /// is topped up greedily from other finished real rooms of the key. Saved rooms that are
        /// not matched go to notExposedRooms.
        /// </summary>
        private void IndentifySimpleAndStacked(Dictionary<string, int> articleToSize,
            Dictionary<string, IList<RoomBase>> realRooms, Dictionary<int, RoomBase> notIdentifiedRealRooms,
            Dictionary<string, IList<EditorState.Room>> notExposedRooms)
        {
            foreach (var editorRoom in _stateHolder.Location) {
                var room = DataHelper.GetRoom(editorRoom.Proto.ArticleId, editorRoom.Proto.Grade,
                    editorRoom.Proto.Size);
                var key = editorRoom.Proto.ArticleId + "_" + editorRoom.Proto.Grade;

                // Capacity guard, since articleToSize is reduced by each saved room already
                // matched under this key.
                if (articleToSize.ContainsKey(key) && articleToSize[key] >= room.StackSize &&
                    realRooms.ContainsKey(key)) {
                    var rooms = realRooms[key];
                    var exact = rooms.FirstOrDefault(
                        realRoom => editorRoom.Id == realRoom.Id && realRoom.Room.StackSize == editorRoom.Proto.Size);
                    if (exact != null) {
                        var fakeRoom = _rooms.CreateFakeRoom(room, editorRoom.Position.Pos, editorRoom.Id);
                        if (fakeRoom.GetState().OriginalIsUnderConstruction) {
                            fakeRoom.gameObject.AddComponent<LocationEditorBuildAnimation>();
                        }

                        articleToSize[key] -= room.StackSize;
                        rooms.Remove(exact);
                        notIdentifiedRealRooms.Remove(exact.Id);
                        continue;
                    }

                    var exist = rooms.FirstOrDefault(realRoom => realRoom.Id == editorRoom.Id);

                    if (exist != null) {
                        if (exist.Room.StackSize < editorRoom.Proto.Size) {
                            // Greedy fill example: the saved size is 3 and the same-id room has 1.
                            // Other rooms of size 2 and 1 give 1+2=3, which is exact, so the loop
                            // stops before the second room.
                            var sum = exist.Room.StackSize;
                            var exactStack = new List<RoomBase>();
                            var hasExact = false;
                            foreach (var realRoom in rooms) {
                                if (realRoom.Id == exist.Id) {
                                    continue;
                                }

                                if (realRoom.IsUnderConstruction()) {
                                    continue;
                                }

                                // A room that would overshoot the saved size is skipped, not ended
                                // on, so a later smaller room can still complete the sum.
                                if (realRoom.Room.StackSize + sum > editorRoom.Proto.Size) {
                                    continue;
                                }

                                sum += realRoom.Room.StackSize;
                                exactStack.Add(realRoom);

                                if (sum != editorRoom.Proto.Size) {
                                    continue;
                                }

                                hasExact = true;
                                break;
                            }

                            // Only an exact sum creates the merged fake. A partial sum falls
                            // through, and the saved room is recorded as not exposed.
                            if (hasExact) {
                                _rooms.CreateFakeRoom(room, editorRoom.Position.Pos, editorRoom.Id);
                                articleToSize[key] -= room.StackSize;
                                rooms.Remove(exist);
                                foreach (var realRoom in exactStack) {
                                    notIdentifiedRealRooms.Remove(realRoom.Id);
                                    rooms.Remove(realRoom);
                                }

                                continue;
                            }
                        }
                    }
                }

                if (notExposedRooms.ContainsKey(key)) {
                    notExposedRooms[key].Add(editorRoom);
                } else {
                    notExposedRooms.Add(key, new List<EditorState.Room> { editorRoom });
                }
            }
        }

        /// <summary>
        /// For every real room still listed under its key, tries to rebuild the pieces it was
        /// unstacked into. This needs an action whose results all share the key's article and
        /// grade; an action with an empty result list also satisfies that. Starting from the
        /// not-exposed saved piece with the real room's id, other pieces are added while the total
        /// stays within the real stack size. For example, pieces of size 1+1+1 fill a stack of 3.
        /// Without an exact fill, the real room gets an extracted fake copy at its stored position.
        /// </summary>
        private void IndentifyUnstacked(Dictionary<string, IList<RoomBase>> realRooms, IList<EditorState.EditorAction> actions,
            Dictionary<string, IList<EditorState.Room>> notExposedRooms,
            Dictionary<int, RoomBase> notIdentifiedRealRooms)
        {
            foreach (var roomList in realRooms) {
                foreach (var realRoom in roomList.Value) {
                    var hasUnstackExact = false;
                    var unstackExact = new List<EditorState.Room>();

                    var articleGrade = roomList.Key.Split('_');
                    var hasAnyApplicableAction = actions.Any(item => item.ResultList.TrueForAll(unstacked =>
                            unstacked.Proto.ArticleId == int.Parse(articleGrade[0]) &&
                            unstacked.Proto.Grade == int.Parse(articleGrade[1])));

                    if (notExposedRooms.ContainsKey(roomList.Key)) {
                        if (hasAnyApplicableAction && !realRoom.IsUnderConstruction()) {
                            var notExposed = notExposedRooms[roomList.Key];

                            var first = notExposed.FirstOrDefault(item => item.Id == realRoom.Id);

                            // A piece whose id is not positive ends processing of this real room,
                            // including the fallback below.
                            if (first.Id <= 0) {
                                continue;
                            }

                            unstackExact.Add(first);
                            var size = first.Proto.Size;

                            foreach (var stacked in notExposed) {
                                if (stacked.Id == first.Id) {
                                    continue;
                                }

                                if (stacked.Proto.Size + size <= realRoom.Room.StackSize) {
                                    unstackExact.Add(stacked);
                                    size += stacked.Proto.Size;
                                    if (size == realRoom.Room.StackSize) {
                                        hasUnstackExact = true;
                                        // An exact fill removes every real room under this key
                                        // from notIdentifiedRealRooms, not just the current one.
                                        foreach (var exact in roomList.Value) {
                                            notIdentifiedRealRooms.Remove(exact.Id);
                                        }
                                        break;
                                    }
                                }
                            }

                            if (hasUnstackExact) {
                                foreach (var exStact in unstackExact) {
                                    var room = DataHelper.GetRoom(exStact.Proto.ArticleId, exStact.Proto.Grade,
                                        exStact.Proto.Size);
                                    _rooms.CreateFakeRoom(room, exStact.Position.Pos, exStact.Id);
                                    notExposed.Remove(exStact);
                                }
                            }
                        }
                    }

                    if (!hasUnstackExact) {
                        notIdentifiedRealRooms.Remove(realRoom.Id);
                        ExtractRoom(_rooms.CreateFakeRoom(realRoom, _storedPositions[realRoom.Id]), true);
                    }
                }
            }
        }

        /// <summary>
        /// For each real room still unidentified, compares the total stack size of all rooms of its
        /// article and grade in the manager with the total held by existing fakes. For example,
        /// sizes 2+1 against fakes totalling 2 give delta 1. In that case the room gets an
        /// extracted fake copy at its stored position, and every action chained to its id is
        /// dropped.
        /// </summary>
        private void ExtractRestAndRemoveActions(Dictionary<int, RoomBase> notIdentifiedRealRooms,
            IList<EditorState.EditorAction> actions, Dictionary<string, IList<EditorState.Room>> notExposedRooms)
        {
            foreach (var realRoom in notIdentifiedRealRooms.Keys) {
                var exactUnstack = notIdentifiedRealRooms[realRoom];
                var rooms = _rooms.FindAll(item =>
                    item.Room.Id == exactUnstack.Room.Id && item.Room.Grade == exactUnstack.Room.Grade);
                var fakeCount = rooms.Sum(item => item.Room.StackSize);

                var existFake =
                    _rooms.GetFakeRooms().FindAll(
                        item => item.Room.Id == exactUnstack.Room.Id && item.Room.Grade == exactUnstack.Room.Grade);
                var existFakeCount = existFake.Sum(item => item.Room.StackSize);

                var delta = fakeCount - existFakeCount;

                if (delta > 0) {
                    ExtractRoom(_rooms.CreateFakeRoom(notIdentifiedRealRooms[realRoom], _storedPositions[realRoom]), true);
                    RemoveActionsReccursively(realRoom, actions);
                }
            }

            // Any action that mentions a saved room left unplaced, as a source or a result, is
            // removed.
            foreach (var notExposed in notExposedRooms) {
                foreach (var editorRoom in notExposed.Value) {
                    var hasAction = actions.Where(item =>
                        item.ResultList.Any(room => room.Id == editorRoom.Id) ||
                        item.SourceRooms.Any(room => room.Id == editorRoom.Id)).ToList();
                    foreach (var action in hasAction) {
                        actions.Remove(action);
                    }
                }
            }
        }

        /// <summary>
        /// Removes each action that has the id among its sources or results, then follows the ids
        /// on the other side. For example, removing a stack action from sources [4, 5] into 4 also
        /// removes actions that involve 5. The index resets to -1 so the scan restarts at 0,
        /// because removals shift the list and the recursion may delete more. Each recursive call
        /// follows a removal, so the depth is bounded by the number of actions.
        /// </summary>
        private static void RemoveActionsReccursively(int key, IList<EditorState.EditorAction> actions)
        {
            for (var actionIdx = 0; actionIdx < actions.Count; actionIdx++) {
                var action = actions[actionIdx];
                if (action.SourceRooms.Any(item => item.Id == key)) {
                    actions.Remove(action);
                    foreach (var rooms in action.ResultList) {
                        RemoveActionsReccursively(rooms.Id, actions);
                    }
                    actionIdx = -1;
                } else if (action.ResultList.Any(item => item.Id == key)) {
                    actions.Remove(action);
                    foreach (var rooms in action.SourceRooms) {
                        RemoveActionsReccursively(rooms.Id, actions);
                    }
                    actionIdx = -1;
                }
            }
        }

        /// <summary>
        /// Furniture is refreshed after insertion.
        /// </summary>
        private void InnerInsertRoom(RoomBase room, Vector3 position)
        {
            _rooms.InsertRoom(room, position);

            room.GetFurniture().UpdateFurniture();
        }

        /// <summary>
        /// Does nothing when the manager finds no possible stack. Otherwise the root and the other
        /// rooms are snapshotted as sources before any removal. The root is replaced by one fake of
        /// the stacked proto at the root's position and id. The stack action is recorded, and the
        /// other rooms are removed.
        /// </summary>
        private void TryToStackRoom(RoomBase room)
        {
            RoomsManager.PossibleStackInfo? stackInfo = _rooms.GetPossibleStackInfo(room);

            if (!stackInfo.HasValue)
                return;

            var root = stackInfo.Value.root;
            var possibleRoomIds = new List<EditorState.Room> { new EditorState.Room(root) };
            stackInfo.Value.rooms.ForEach(item => possibleRoomIds.Add(new EditorState.Room(item)));

            var roomPos = root.transform.position;
            var savedId = root.Id;

            _rooms.RemoveFake(root);

            var result = new EditorState.Room(_rooms.CreateFakeRoom(stackInfo.Value.roomProto, roomPos, savedId));

            _stateHolder.AddStackAction(possibleRoomIds, result);

            foreach (var item in stackInfo.Value.rooms) {
                _rooms.RemoveFake(item);
            }

            root.GetFurniture().UpdateFurniture();

            _dirty = true;
        }

        private void InnerExtractRoom(RoomBase room)
        {
            _rooms.ExtractRoom(room);
        }

        /// <summary>
        /// Lets outside code request a full refresh on the next Update.
        /// </summary>
        public void SetDirty()
        {
            _dirty = true;
        }
    }
}
