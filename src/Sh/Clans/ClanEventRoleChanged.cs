using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans
{
    /// <summary>
    /// A member's role was changed: the clan's member list takes the new role, and so does the
    /// player when the change was theirs. It has no chat entry.
    /// </summary>
    public class ClanEventRoleChanged : AbstractClanEvent
    {
        private readonly Character _target;
        private readonly RoleChangedEvent _data;
        private readonly IClanManager _clanManager;

        public ClanEventRoleChanged(Character target, RoleChangedEvent data, ClanEventParticipant initiator, BaseClanEvent serverData,
            IClanManager clanManager) : base(serverData, initiator)
        {
            _target = target;
            _data = data;
            _clanManager = clanManager;
        }

        public override void PerformOnRuntime(ClanEventPerformContext context)
        {
            IClanRole newRole = context.ClanData.GetRole(_data.NewRole);
            ClanMember member = context.ClanData.GetMember(_target.Id) as ClanMember;
            if (member != null)
            {
                member.Role = newRole;
            }
            if (_target.Id == Game.Id)
            {
                context.UpdatePlayerRole(newRole);
            }
            context.EventsDispatcher.CallClanDataChanged(context.ClanData);
        }

        public override IChatMessage CreateClanChatMessage()
        {
            return null;
        }
    }

    /// <summary>
    /// A role got a new alias: the clan is asked for again, and its answer rebuilds the roles.
    /// </summary>
    public class ClanEventRoleAliasChanged : AbstractClanEventWithoutParticipant
    {
        public ClanEventRoleAliasChanged(BaseClanEvent serverData) : base(serverData)
        {
        }

        public override void PerformOnRuntime(ClanEventPerformContext context)
        {
            context.Manager.RequestClanInfo(context.ClanData.Id);
        }

        public override IChatMessage CreateClanChatMessage()
        {
            return null;
        }
    }
}
