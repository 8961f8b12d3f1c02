using System;
using Sh.Clans.ClanResource;
using Sh.Clans.ClanWars;

namespace Sh.Clans
{
    /// <summary>
    /// What a clan event may touch when it is performed or disposed: the player's clan, the
    /// dispatcher, the event list, the player's role, the clan resources and the clan wars.
    /// </summary>
    public class ClanEventPerformContext
    {
        private readonly Action<IClanRole> _updatePlayerRole;

        public ClanEventPerformContext(ClanManager manager, ClanDataFull clanData,
            ClanEventsDispatcher.MutableClanEventsDispatcher eventsDispatcher, ClanEvents clanEvents,
            Action<IClanRole> updatePlayerRole, ClanResourceManager resourcesManager, ClanWarsManager clanWars)
        {
            Manager = manager;
            ClanData = clanData;
            EventsDispatcher = eventsDispatcher;
            ClanEvents = clanEvents;
            _updatePlayerRole = updatePlayerRole;
            ResourcesManager = resourcesManager;
            ClanWars = clanWars;
        }

        public ClanManager Manager { get; private set; }

        public ClanDataFull ClanData { get; private set; }

        public ClanEventsDispatcher.MutableClanEventsDispatcher EventsDispatcher { get; private set; }

        public ClanEvents ClanEvents { get; private set; }

        public ClanResourceManager ResourcesManager { get; private set; }

        public ClanWarsManager ClanWars { get; private set; }

        public void UpdatePlayerRole(IClanRole newRole)
        {
            _updatePlayerRole(newRole);
        }

        public void SetMessageOfTheDay(string message, int createTime)
        {
            Manager.SetMessageOfTheDayFromEvent(message, createTime);
        }
    }
}
