/*
 * Plain-text clan chat event: performing it changes no clan state, and it becomes a simple chat
 * entry with the initiator as author.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public class ClanEventChatMessage : AbstractClanEvent {
    private readonly string _message;

    public ClanEventChatMessage(ClanEventParticipant initiator, string message, BaseClanEvent serverData) : base(serverData, initiator) {
      _message = message;
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {

    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageSimpleChat(Initiator, _message, this);
    }
  }
}
