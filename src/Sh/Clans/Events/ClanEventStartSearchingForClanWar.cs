/*
 * Clan event for a started clan-war search: it stores the search end time from the server
 * extension, tells the clan-war state at runtime when another game started the search, and appears
 * in chat as a search-started message.
 */
using Sh.Chat;
using static Sh.Game;
using Sh.ServerInteraction;
using Sh.Utils.Log;

namespace Sh.Clans.Events
{
    public class ClanEventStartSearchingForClanWar : AbstractClanEvent
    {
        private readonly int _endTime;
        
        public ClanEventStartSearchingForClanWar([JetBrains.Annotations.NotNull] BaseClanEvent serverData, ClanEventParticipant participant) : base(serverData, participant)
        {
            StartSearchingForClanWarEvent extension = serverData.GetExtension<StartSearchingForClanWarEvent>(StartSearchingForClanWarEvent.Event);
            if (extension == null)
            {
                Logger.Error("cant find extension of type StartSearchingForClanWarEvent");
                // If the extension is missing, _endTime keeps its default of 0.
                return;
            }
            _endTime = extension.EndTime;
        }

        public int EndTime => _endTime;

        public override void PerformOnRuntime(ClanEventPerformContext context)
        {
            // Nothing is sent when the initiator's GameId equals Game.Id.
            if (Initiator.GameId != Game.Id)
            {
                context.ClanWars.ClanEventAboutStateWasReceived();
            }
        }

        public override IChatMessage CreateClanChatMessage()
        {
            return new ClanChatMessageClanWarSearchStarted(this);
        }

        /// <summary>
        /// Always false, so this event never counts as expired.
        /// </summary>
        public override bool IsExpired()
        {
            return false;
        }
    }
}
