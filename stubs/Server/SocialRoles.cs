// Stand-in for the game's server (not the real product): a clan member's role changed by another
// member, answered from the clans' small state (Social.cs).
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestChangeClanMemberRole = 209;
        // ChangeClanMemberRoleRequest's extension field
        private const int ChangeRoleRequestField = 903;
        // ClanOperationResult.Types.Type
        private const int ClanCouldNotFindPlayer = 10;
        private const int ClanNotEnoughRights = 11;
        private const int ClanExpectedRoleWasChanged = 12;
        // BaseClanEvent.Types.Type, and RoleChangedEvent's extension field
        private const int ClanEventRoleChanged = 5;
        private const int RoleChangedEventField = 102;
        private const int ClanRoleSubstitution = 2;

        /// <summary>
        /// The answers to a clan role request, or the donations' answers (ClanDonations.cs).
        /// </summary>
        private List<WireWriter> AnswerClanRoles(Player player, int type, int number, WireMessage request)
        {
            return type == RequestChangeClanMemberRole ? ChangeClanMemberRole(player, number, request.GetMessage(ChangeRoleRequestField))
                    : AnswerClanDonations(player, type, number, request);
        }

        /// <summary>
        /// A member moves another of a lower rank to a rank below their own, or the head hands
        /// their rank over and becomes the substitution; the expected current role must still be
        /// the target's. The clan gets a role change event for each member moved.
        /// </summary>
        private List<WireWriter> ChangeClanMemberRole(Player player, int number, WireMessage changeRequest)
        {
            Clan clan;
            if (!_clansByMember.TryGetValue(player.GameId, out clan))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanPlayerHasNoClan) };
            }
            int targetId = (int) changeRequest.GetInt(1);
            int currentRole = (int) changeRequest.GetInt(2);
            int newRole = (int) changeRequest.GetInt(3);
            int ownRole = clan.Roles[player.GameId];
            if (targetId == player.GameId || !clan.Roles.ContainsKey(targetId))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanCouldNotFindPlayer) };
            }
            if (clan.Roles[targetId] != currentRole)
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanExpectedRoleWasChanged) };
            }
            // Ranks go down from the head (1): a lower number is a higher rank.
            bool handsOverHead = ownRole == ClanRoleHead && newRole == ClanRoleHead;
            if (currentRole <= ownRole || (newRole <= ownRole && !handsOverHead))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanNotEnoughRights) };
            }

            var events = new List<byte[]> { SetClanMemberRole(clan, player, targetId, newRole) };
            if (handsOverHead)
            {
                events.Add(SetClanMemberRole(clan, player, player.GameId, ClanRoleSubstitution));
            }
            return new List<WireWriter>
            {
                ClanOperationResult(number, ClanSuccess),
                Header(ResponseClanEvents, number).Message(ClanEventsResponseField, new WireWriter().Message(1, ClanEventsView(clan, events)))
            };
        }

        private byte[] SetClanMemberRole(Clan clan, Player initiator, int targetId, int role)
        {
            byte[] clanEvent = new WireWriter()
                    .Int(1, ++_lastClanEventId)
                    .Int(2, Now())
                    .Int(3, ClanEventRoleChanged)
                    .Message(RoleChangedEventField, new WireWriter()
                            .Int(1, targetId)
                            .Message(2, new WireWriter().Int(1, initiator.GameId).Int(2, clan.Roles[initiator.GameId]))
                            .Int(3, role))
                    .ToArray();
            clan.Roles[targetId] = role;
            AddClanEvent(clan, initiator, clanEvent);
            return clanEvent;
        }
    }
}
