/*
 * Clan chat event sharing craft pieces with a count and text; performing it changes no clan state.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans.Events {
    public class ClanEventChatCraftPieceMessage : AbstractClanEvent {
        private readonly CraftPieceMsgBody _body;

        public ClanEventChatCraftPieceMessage(ClanEventParticipant initiator, BaseClanEvent serverData, CraftPieceMsgBody body) : base(serverData, initiator) {
            _body = body;
        }

        public override void PerformOnRuntime(ClanEventPerformContext context) {
        }

        public override IChatMessage CreateClanChatMessage() {
            // The piece is looked up by id on each call; an unknown id yields no chat entry.
            var craftPiece = DataHelper.Craft.GetCraftPiece(_body.CraftPieceId);
            if (craftPiece == null) {
                return null;
            }
            return new ClanChatMessageCraftPiece(craftPiece, _body.Count, Initiator, _body.Text, this);
        }
    }
}
