/*
 * Clan chat event sharing a battle replay: performing it changes no clan state, and the whole
 * replay body is handed to the chat entry along with the initiator.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public class ClanEventChatReplayMessage : AbstractClanEvent {
    private readonly ReplayMsgBody _replayMsgBody;

    public ClanEventChatReplayMessage(ClanEventParticipant initiator, BaseClanEvent serverData, ReplayMsgBody replayMsgBody) : base(serverData, initiator) {
      _replayMsgBody = replayMsgBody;
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
      
    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageReplay(_replayMsgBody, Initiator, this);
    }
  }
}
