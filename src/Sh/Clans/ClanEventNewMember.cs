/*
 * A member joining the clan: the member is added to clan data, listeners are notified, and a
 * new-member chat entry is shown.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
    public class ClanEventNewMember : AbstractClanEvent {
        private readonly ClanMember _clanMember;

        public ClanEventNewMember(ClanMember newMember, ClanEventParticipant initiator, BaseClanEvent serverData) : base(serverData, initiator) {
            _clanMember = newMember;
        }

        public override void PerformOnRuntime(ClanEventPerformContext context) {
            context.ClanData.AddMember(_clanMember);
            context.EventsDispatcher.CallClanDataChanged(context.ClanData);
        }

        public override IChatMessage CreateClanChatMessage() {
            // The joiner's participant is built from the stored member and its role; Initiator is
            // passed separately.
            return new ClanChatMessageMultiUse(ClanChatMessageMultiUse.UseType.NewMember, this,
                ClanEventParticipant.CreateFromClanMember(_clanMember, _clanMember.Role), Initiator);
        }
    }
}
