/*
 * Placeholder for server data that could not be turned into a real event: it keeps that data with
 * an Invalid participant, does nothing at runtime and gives no chat message.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans
{
    public class EmptyClanEvent : AbstractClanEvent
    {
        public EmptyClanEvent(BaseClanEvent serverData) : base(serverData, ClanEventParticipant.Invalid)
        {
        }

        public override void PerformOnRuntime(ClanEventPerformContext context)
        {
        }

        public override IChatMessage CreateClanChatMessage()
        {
            return null;
        }
    }
}
