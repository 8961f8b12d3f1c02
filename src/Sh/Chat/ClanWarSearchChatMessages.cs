using System;
using Sh.Clans;
using Sh.Clans.Events;
using Sh.UnityUI;

namespace Sh.Chat
{
    /// <summary>
    /// Clan chat entries for the start and the cancel of a clan war search; both are drawn by the
    /// search view.
    /// </summary>
    public abstract class ClanChatMessageClanWarSearch : BaseClanEventChatMessage
    {
        protected ClanChatMessageClanWarSearch(AbstractClanEvent clanEvent) : base(clanEvent, new ClanChatMessageAuthor(clanEvent.Initiator))
        {
        }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentClanWarSearchStarted);
        }
    }

    /// <summary>
    /// While the search is open (no later cancel), the chat keeps this entry on top by giving it a
    /// sort time of its own.
    /// </summary>
    public class ClanChatMessageClanWarSearchStarted : ClanChatMessageClanWarSearch
    {
        private int? _sortTime;

        public ClanChatMessageClanWarSearchStarted(ClanEventStartSearchingForClanWar clanEvent) : base(clanEvent)
        {
            Event = clanEvent;
        }

        public ClanEventStartSearchingForClanWar Event { get; private set; }

        public bool Canceled { get; private set; }

        public void SetCanceled()
        {
            Canceled = true;
        }

        public bool HasCustomSortTime()
        {
            return _sortTime.HasValue;
        }

        public void SetSortTime(int sortTime)
        {
            _sortTime = sortTime;
        }

        public override int GetSortTime()
        {
            return _sortTime ?? base.GetSortTime();
        }
    }

    public class ClanChatMessageClanWarSearchCanceled : ClanChatMessageClanWarSearch
    {
        public ClanChatMessageClanWarSearchCanceled(ClanEventCancelSearchingForClanWar clanEvent) : base(clanEvent)
        {
            Event = clanEvent;
        }

        public ClanEventCancelSearchingForClanWar Event { get; private set; }
    }
}
