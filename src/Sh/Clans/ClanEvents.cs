using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Clans.Events;
using Sh.ServerInteraction;

namespace Sh.Clans
{
    /// <summary>
    /// The player's clan events, oldest first. New server events run their runtime effect before
    /// they are stored, so an event that replaces older ones (a gift, an accepted duel) removes
    /// them first; expired events are dropped once a second by the manager's loop. Removed events
    /// are reported through EventsRemoved, where the manager disposes them.
    /// </summary>
    public class ClanEvents
    {
        private readonly List<IClanEvent> _events = new List<IClanEvent>();
        private readonly ClanEventsFactory _factory;
        private int _clanId;

        /// <summary>
        /// Raised with the events added, after they are stored.
        /// </summary>
        public event Action<ReadOnlyCollection<IClanEvent>> EventsAdded;

        public event Action<ReadOnlyCollection<IClanEvent>> EventsRemoved;

        /// <summary>
        /// Raised when the whole list is dropped (the player leaves the clan or it is reloaded).
        /// </summary>
        public event Action EventsCleared;

        public ClanEvents(IClanManager clanManager)
        {
            _factory = new ClanEventsFactory(clanManager);
        }

        public ReadOnlyCollection<IClanEvent> AsList()
        {
            return _events.AsReadOnly();
        }

        public int Count
        {
            get { return _events.Count; }
        }

        /// <summary>
        /// Replaces the list with the clan's events as loaded with the player's clan.
        /// </summary>
        public void Init(int clanId, ClanEventPerformContext context, ClanEventsView view)
        {
            Clear();
            _clanId = clanId;
            Add(context, view, false);
        }

        public void ProcessNewEvents(ClanEventPerformContext context, ClanEventsView view)
        {
            Add(context, view, true);
        }

        private void Add(ClanEventPerformContext context, ClanEventsView view, bool runtime)
        {
            if (view == null)
            {
                return;
            }
            List<IClanEvent> added = new List<IClanEvent>();
            foreach (BaseClanEvent serverEvent in view.EventsList.OrderBy(item => item.CreateTime))
            {
                // A server event sent again under its id (a donate request filling up) replaces
                // the stored one.
                RemoveEventsIf(item => item.Id == serverEvent.Id);
                IClanEvent clanEvent = _factory.Create(serverEvent, view, _clanId);
                if (runtime)
                {
                    clanEvent.PerformOnRuntime(context);
                }
                if (clanEvent.IsExpired())
                {
                    continue;
                }
                clanEvent.PerformOnInit(context);
                _events.Add(clanEvent);
                added.Add(clanEvent);
            }
            if (added.Count > 0 && EventsAdded != null)
            {
                EventsAdded(added.AsReadOnly());
            }
        }

        /// <summary>
        /// Drops expired events; called once a second.
        /// </summary>
        public void Update()
        {
            RemoveEventsIf(clanEvent => clanEvent.IsExpired());
        }

        public void LeaveClan()
        {
            Clear();
        }

        private void Clear()
        {
            _events.Clear();
            if (EventsCleared != null)
            {
                EventsCleared();
            }
        }

        public void RemoveEventsIf(Func<IClanEvent, bool> predicate)
        {
            List<IClanEvent> removed = _events.Where(predicate).ToList();
            if (removed.Count == 0)
            {
                return;
            }
            _events.RemoveAll(clanEvent => removed.Contains(clanEvent));
            if (EventsRemoved != null)
            {
                EventsRemoved(removed.AsReadOnly());
            }
        }

        public void RemoveClanGiftsById(long giftId)
        {
            RemoveEventsIf(clanEvent => clanEvent is ClanEventClanGift && ((ClanEventClanGift)clanEvent).ClanGift.Id == giftId);
        }

        public void RemoveDonateRequests(int gameId)
        {
            RemoveEventsIf(clanEvent => clanEvent is ClanEventRequestDonate && ((ClanEventRequestDonate)clanEvent).Initiator.GameId == gameId);
        }

        public void RemoveDuelInitiateEvents(int gameId)
        {
            RemoveEventsIf(clanEvent => clanEvent is ClanEventDuelInitiate && ((ClanEventDuelInitiate)clanEvent).Initiator.GameId == gameId);
        }

        public void RemoveDuelAcceptEvents(int gameId)
        {
            RemoveEventsIf(clanEvent => clanEvent is ClanEventDuelAccept && ((ClanEventDuelAccept)clanEvent).Initiator.GameId == gameId);
        }
    }
}
