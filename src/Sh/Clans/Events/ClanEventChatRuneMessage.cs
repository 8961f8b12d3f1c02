/*
 * Clan chat event sharing a rune with text; performing it changes no clan state.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans.Events {
    public class ClanEventChatRuneMessage : AbstractClanEvent {
        private readonly RuneMsgBody _body;

        public ClanEventChatRuneMessage(ClanEventParticipant initiator, BaseClanEvent serverData, RuneMsgBody body) : base(serverData, initiator) {
            _body = body;
        }

        public override void PerformOnRuntime(ClanEventPerformContext context) {
            
        }

        public override IChatMessage CreateClanChatMessage() {
            // Resolved by id when the message is built; an unknown rune id yields null and so no
            // chat entry.
            var rune = DataHelper.Runes.GetRune(_body.RuneId);
            if (rune == null) {
                return null;
            }
            return new ClanChatMessageRune(rune, Initiator, _body.Text, this);
        }
    }
}
