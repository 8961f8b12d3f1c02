/*
 * Clan chat event sharing a resource: performing it changes no clan state, and its chat entry gets
 * the body's resource, count and text along with the initiator.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public class ClanEventChatResourceMessage : AbstractClanEvent {
    private readonly ResourceMsgBody _resourceMsgBody;

    public ClanEventChatResourceMessage(ClanEventParticipant initiator, BaseClanEvent serverData, ResourceMsgBody resourceMsgBody) : base(serverData, initiator) {
      _resourceMsgBody = resourceMsgBody;
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
      
    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageResource(_resourceMsgBody.Resource, _resourceMsgBody.Count, Initiator, _resourceMsgBody.Text, this);
    }
  }
}
