/*
 * Request to join the clan, shown as a join-request chat entry by the requester.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public class ClanEventJoinRequest : AbstractClanEvent {
    public ClanEventJoinRequest(ClanEventParticipant character, BaseClanEvent serverData) : base(serverData, character) {

    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {

    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageJoinRequest(Initiator, this);
    }

    /// <summary>
    /// With CreateTime 100 and a 50 second lifetime the request is expired from 150 on.
    /// </summary>
    public override bool IsExpired() {
      return GameTime.ServerTime >= CreateTime + DataHelper.Clans.JoinRequestTimeToLive ;
    }
  }
}
