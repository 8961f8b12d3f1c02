/*
 * Adds an initiating participant to the shared clan-event base, so each event derived from it can
 * report who caused it through Initiator.
 */
using Sh.ServerInteraction;

namespace Sh.Clans {
  public abstract class AbstractClanEvent : AbstractClanEventWithoutParticipant {
    private readonly ClanEventParticipant _initiator;

    protected AbstractClanEvent(BaseClanEvent serverData, ClanEventParticipant initiator) : base(serverData) {
      _initiator = initiator;
    }

    public ClanEventParticipant Initiator {
      get { return _initiator; }
    }
  }
}
