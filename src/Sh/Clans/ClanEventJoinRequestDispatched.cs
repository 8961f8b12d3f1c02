/*
 * Notice that a join request has been handled: it removes that requester's join requests and adds
 * no chat entry.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public class ClanEventJoinRequestDispatched : AbstractClanEvent {
    private int _requestCharacterId;

    public ClanEventJoinRequestDispatched(int requestCharacterId, ClanEventParticipant initiator, BaseClanEvent serverData) : base(serverData, initiator) {
      _requestCharacterId = requestCharacterId;
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
      // Only ClanEventJoinRequest entries whose initiator matches the stored character id are
      // removed; other event types are left.
      context.ClanEvents.RemoveEventsIf((IClanEvent clanEvent) => clanEvent is ClanEventJoinRequest && ((ClanEventJoinRequest)clanEvent).Initiator.GameId == _requestCharacterId);
    }

    public override IChatMessage CreateClanChatMessage() {
      return null;
    }
  }
}
