/*
 * Removal of a member by another: the target's donate requests and membership are dropped, and the
 * chat shows a kick entry naming target and initiator.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public class ClanEventKickFromClan : AbstractClanEvent {
    private readonly ClanEventParticipant _target;

    public ClanEventKickFromClan(ClanEventParticipant target, ClanEventParticipant initiator, BaseClanEvent serverData) : base(serverData, initiator) {
      _target = target;
    }

    /// <summary>
    /// Clan data is changed before CallClanDataChanged so listeners receive the updated member
    /// list.
    /// </summary>
    public override void PerformOnRuntime(ClanEventPerformContext context) {
      context.ClanEvents.RemoveDonateRequests(_target.GameId);
      context.ClanData.RemoveMember(_target.GameId);
      context.EventsDispatcher.CallClanDataChanged(context.ClanData);
    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageMultiUse(ClanChatMessageMultiUse.UseType.Kick, this, _target, Initiator);
    }
  }
}
