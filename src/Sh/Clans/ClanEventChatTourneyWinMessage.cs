/*
 * Clan chat event announcing a tourney win: performing it changes no clan state, and its chat
 * entry shows the place and whether a chest came with it, without any free text.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public class ClanEventChatTourneyWinMessage : AbstractClanEvent {
    private readonly TourneyWinMsgBody _tourneyWinMsgBody;

    public ClanEventChatTourneyWinMessage(ClanEventParticipant initiator, BaseClanEvent serverData, TourneyWinMsgBody tourneyWinMsgBody) : base(serverData, initiator) {
      _tourneyWinMsgBody = tourneyWinMsgBody;
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
      
    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageTourneyWin(_tourneyWinMsgBody.TourneyPlace, _tourneyWinMsgBody.HasChest, Initiator, this);
    }
  }
}
