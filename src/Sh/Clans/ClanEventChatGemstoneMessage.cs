/*
 * Clan chat event sharing a gemstone: performing it changes no clan state, and its chat entry
 * pairs the body's gemstone and text with the initiator.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public class ClanEventChatGemstoneMessage : AbstractClanEvent {
    private readonly GemstoneMsgBody _gemstoneMsgBody;

    public ClanEventChatGemstoneMessage(ClanEventParticipant initiator, BaseClanEvent serverData, GemstoneMsgBody gemstoneMsgBody) : base(serverData, initiator) {
      _gemstoneMsgBody = gemstoneMsgBody;
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
      
    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageGemstone(_gemstoneMsgBody.Gemstone, Initiator, _gemstoneMsgBody.Text, this);
    }
  }
}
