/*
 * A member leaving the clan: their donate requests and membership are dropped and a leave entry
 * naming the member and initiator is shown.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public class ClanEventLeaveClan : AbstractClanEvent {
    private readonly ClanEventParticipant _clanMember;

    public ClanEventLeaveClan(ClanEventParticipant clanMember, ClanEventParticipant initiator, BaseClanEvent serverData) : base(serverData, initiator) {
      _clanMember = clanMember;
    }

    /// <summary>
    /// Same order as a kick: requests first, then the member, and only then the notification
    /// carrying the updated data.
    /// </summary>
    public override void PerformOnRuntime(ClanEventPerformContext context) {
      context.ClanEvents.RemoveDonateRequests(_clanMember.GameId);
      context.ClanData.RemoveMember(_clanMember.GameId);
      context.EventsDispatcher.CallClanDataChanged(context.ClanData);
    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageMultiUse(ClanChatMessageMultiUse.UseType.Leave, this, _clanMember, Initiator);
    }
  }
}
