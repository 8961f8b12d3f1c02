/*
 * Notice that the clan stopped searching for a clan war, holding the reason and shown as a
 * search-cancelled chat entry.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans.Events {
    public class ClanEventCancelSearchingForClanWar : AbstractClanEvent {
        public readonly CancelSearchingForClanWarEvent.Types.CancelClanWarReason CancelReason;

        public ClanEventCancelSearchingForClanWar(BaseClanEvent serverData, ClanEventParticipant initiator,
                CancelSearchingForClanWarEvent.Types.CancelClanWarReason reason) : base(serverData, initiator) {
            CancelReason = reason;
        }

        public override void PerformOnRuntime(ClanEventPerformContext context) {
            // Only when another player cancelled is the clan wars state told that news arrived;
            // the current player's own cancel skips it.
            if (Initiator.GameId != Game.Id) {
                context.ClanWars.ClanEventAboutStateWasReceived();
            }
        }

        public override IChatMessage CreateClanChatMessage() {
            return new ClanChatMessageClanWarSearchCanceled(this);
        }
    }
}
