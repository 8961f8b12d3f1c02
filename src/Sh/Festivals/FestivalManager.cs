/*
 * Keeps the session's festival entries in line with server responses and game time. Init first
 * drops entries that appear in neither the active nor the disabled list. It then creates or
 * updates one entry per listed festival and starts, restarts or finishes it according to its time
 * interval. Each tick first finishes entries whose interval has passed and then advances the rest.
 * Ad notifications and content-state responses are passed on to the entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;

namespace Sh.Festivals
{
    public class FestivalManager : ITimeDependentBehaviour
    {
        private readonly List<IFestivalEntry> _festivals = new List<IFestivalEntry>();

        public void Init(FestivalStateResponse state)
        {
            // Cleared before the entries are rebuilt from the response.
            FestivalsAdditionalResources.Clear();
            
            var festivals = state.FestivalsList;
            var disabledFestivals = state.DisabledFestivalsList;

            for (int i = 0; i < _festivals.Count; i++)
            {
                IFestivalEntry festival = _festivals[i];
                // An entry survives when its id appears in either list. FinishFestival removes it
                // from the list, so the index steps back to revisit the same slot.
                bool isNotExist = festivals.All(festivalFromServer => festivalFromServer.FestivalId != festival.Id) &&
                                  disabledFestivals.All(disabledFestivalFromServer => disabledFestivalFromServer.FestivalId != festival.Id);

                if (isNotExist)
                {
                    FinishFestival(festival);
                    i--;
                }
            }

            foreach (var festivalFromServer in festivals)
            {
                // The lambda runs inside InitFestivalFromServer and restarts the entry with this
                // server entry's content states.
                ServerInteraction.FestivalEntry copiedEntry = festivalFromServer;
                InitFestivalFromServer(festivalFromServer.FestivalId, festivalFromServer.StartTime, festivalFromServer.EndTime, festival =>
                {
                    // Active festivals start only in our normal location; the disabled ones below
                    // start wherever the response arrives.
                    if (Game.IsOurNormalLocation())
                    {
                        festival.StartOrRestart(copiedEntry);
                    }
                });
            }

            foreach (var disabledFestivalFromServer in disabledFestivals)
            {
                InitFestivalFromServer(
                    disabledFestivalFromServer.FestivalId, disabledFestivalFromServer.StartTime, disabledFestivalFromServer.EndTime, festival => { festival.StartOrRestartDeactivated(); });
            }
        }

        private void InitFestivalFromServer(int festivalId, int startTime, int endTime, Action<IFestivalEntry> startFestivalAction)
        {
            IFestivalEntry festival = GetFestivalById(festivalId);
            if (festival == null)
            {
                festival = new FestivalEntry(festivalId);
                _festivals.Add(festival);
            }

            // The interval is set first because both the start and end decisions read it. With 100
            // to 200, time 150 starts or restarts the entry. At time 250 a started entry is
            // finished, while a never-started one stays in the list.
            festival.SetTimeInterval(startTime, endTime);

            if (festival.ShouldStartOrRestart())
            {
                startFestivalAction(festival);
            }
            else if (festival.ShouldEnd())
            {
                FinishFestival(festival);
            }
        }

        private IFestivalEntry GetFestivalById(int id)
        {
            return _festivals.FirstOrDefault(entry => entry.Id == id);
        }

        public void UpdateGameTime()
        {
            // Removal happens in its own pass with index correction, so the update loop below
            // never runs while the list is changing.
            for (int i = 0; i < _festivals.Count; i++)
            {
                IFestivalEntry festival = _festivals[i];
                if (festival.ShouldEnd())
                {
                    FinishFestival(festival);
                    i--;
                }
            }

            foreach (IFestivalEntry festival in _festivals)
            {
                festival.UpdateGameTime();
            }
        }

        private void FinishFestival(IFestivalEntry festival)
        {
            festival.End();
            _festivals.Remove(festival);
        }

        public TimeDependentType GetTimeDependentType()
        {
            return TimeDependentType.SessionBehaviour;
        }

        public int GetTimeDependentId()
        {
            return 22;
        }

        public void ProcessAdWatching(ShowFestivalAdsNotification notification)
        {
            foreach (IFestivalEntry festival in _festivals)
            {
                festival.TryProcessAdWatching(notification);
            }
        }

        /// <summary>
        /// True only for a known entry in the Started state; restricted entries return false.
        /// </summary>
        public bool HasActiveFestival(int festivalId)
        {
            IFestivalEntry entry = GetFestivalById(festivalId);

            return entry != null && entry.IsStartedAndActive();
        }

        public void ProcessFestivalContentState(FestivalContentStateByTypeResponse state)
        {
            // Responses for unknown festival ids are ignored.
            IFestivalEntry festivalEntry = GetFestivalById(state.FestivalId);
            if (festivalEntry != null)
            {
                festivalEntry.UpdateContentStateFromServer(state);
            }
        }
    }
}
