/*
 * Event for an accepted duel: it records who accepted, clears the pending duel invitation, and
 * shows an accepted-duel chat entry authored by the initiator.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public class ClanEventDuelAccept : AbstractClanEvent {
    private readonly ClanEventParticipant _acceptor;

    public ClanEventDuelAccept(BaseClanEvent serverData, ClanEventParticipant initiator, ClanEventParticipant acceptor)
      : base(serverData, initiator) {
      _acceptor = acceptor;
    }

    public ClanEventParticipant Acceptor {
      get { return _acceptor; }
    }

    /// <summary>
    /// Keyed by the initiator's id, so that initiator's initiate events are dropped once the
    /// acceptance arrives.
    /// </summary>
    public override void PerformOnRuntime(ClanEventPerformContext context) {
      context.ClanEvents.RemoveDuelInitiateEvents(Initiator.GameId);
    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageDuelAccepted(this, new ClanChatMessageAuthor(Initiator));
    }
  }
}
