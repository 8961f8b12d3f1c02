using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans
{
    /// <summary>
    /// A member's request for resources; clan mates donate pieces to it from the chat. The server
    /// sends it again under the same id as donations fill it.
    /// </summary>
    public class ClanEventRequestDonate : AbstractClanEvent
    {
        private readonly DonateBidEvent _data;

        public ClanEventRequestDonate(DonateBidEvent data, ClanEventParticipant initiator, BaseClanEvent serverData) : base(serverData, initiator)
        {
            _data = data;
        }

        public DonateBidEvent GetData()
        {
            return _data;
        }

        public override void PerformOnRuntime(ClanEventPerformContext context)
        {
        }

        public override IChatMessage CreateClanChatMessage()
        {
            return new ClanRequestDonateChatMessage(this, new ClanChatMessageAuthor(Initiator));
        }
    }
}
