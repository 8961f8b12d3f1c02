using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;
using Sh.Rooms.StateListeners;
using Sh.ServerInteraction;
using Sh.Tutorial;
using Sh.Tutorials;
using Sh.Units;

namespace Sh.Location
{
    /// <summary>
    /// Random events in rooms (a boss that stops a room's work until a worker deals with it): the
    /// server starts them, the player or the room's workers resolve them. Events wait while the
    /// editor is open or a tutorial runs.
    /// </summary>
    public class RandomEventsManager : IDisposable
    {
        private readonly LocationEditor _editor;
        private readonly RoomsManager _rooms;
        private readonly TutorialManager _tutorial;
        private readonly Dictionary<int, RoomEventController> _events = new Dictionary<int, RoomEventController>();
        private int _eventId;

        public RandomEventsManager(LocationEditor editor, RoomsManager rooms, TutorialManager tutorial)
        {
            _editor = editor;
            _rooms = rooms;
            _tutorial = tutorial;
            _editor.OnClose += ResumeEvents;
        }

        /// <summary>
        /// The server's random event: its boss appears in each of the rooms it names.
        /// </summary>
        public void StartEvents(RandomEventResponse response)
        {
            if (_tutorial != null && _tutorial.IsUnderAnyTutorial())
                return;

            _eventId = response.Id;
            var roomEvent = DataHelper.RandomEvents.GetRandomEvent(response.RandomEventId);
            if (roomEvent == null)
                return;

            foreach (int roomId in response.RoomIdsList)
            {
                RoomBase room = _rooms.GetRoomById(roomId);
                if (room == null || _events.ContainsKey(roomId) || room.GetWorkers() == null)
                    continue;
                var controller = room.gameObject.AddComponent<RoomEventController>();
                controller.Init(roomEvent);
                _events[roomId] = controller;
            }

            if (_editor.IsActive)
                PauseEvents();
        }

        /// <summary>
        /// The rooms still under the event; the others have been resolved on the server.
        /// </summary>
        public void UpdateEvents(RandomEventUpdateResponse update)
        {
            foreach (int roomId in _events.Keys.Where(roomId => !update.RoomIdsList.Contains(roomId)).ToList())
            {
                FinishEvent(roomId, false);
            }
        }

        public void ResolveRoomEvent(int roomId, bool fromUserAction)
        {
            if (!_events.ContainsKey(roomId))
                return;
            ServerConnector.Instance.Send(new ExtendedGameRequest<ResolveRandomEventRequest>(BaseRequest.Types.Type.RESOLVE_RANDOM_EVENT,
                ResolveRandomEventRequest.Cmd, new ResolveRandomEventRequest(_eventId, roomId)));
            FinishEvent(roomId, fromUserAction);
        }

        /// <summary>
        /// A unit that got a component reacting to events (a wish, a finished training) while
        /// working in a room under an event tells it the event is on.
        /// </summary>
        public void UnitGotComponent(Unit unit, IRandomEventListener component)
        {
            RoomBase room = unit.GetWorker().GetCurrentWorkingRoomBase();
            if (room != null && _events.ContainsKey(room.Id) && _events[room.Id] != null)
                component.OnRandomEventStarted();
        }

        public bool IsUnitFighting(Unit unit)
        {
            return _events.Values.Any(controller => controller != null && controller.IsUnitFighting(unit));
        }

        public void Dispose()
        {
            _editor.OnClose -= ResumeEvents;
            foreach (RoomEventController controller in _events.Values)
            {
                if (controller != null)
                    controller.Cleanup();
            }
            _events.Clear();
        }

        private void FinishEvent(int roomId, bool fromUserAction)
        {
            RoomEventController controller = _events[roomId];
            _events.Remove(roomId);
            if (controller != null)
                controller.Finish(fromUserAction);
        }

        private void PauseEvents()
        {
            foreach (RoomEventController controller in _events.Values.Where(controller => controller != null))
            {
                controller.Pause();
            }
        }

        private void ResumeEvents()
        {
            foreach (RoomEventController controller in _events.Values.Where(controller => controller != null))
            {
                controller.Resume();
            }
        }
    }
}
