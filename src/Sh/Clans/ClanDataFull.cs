using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;

namespace Sh.Clans
{
    /// <summary>
    /// A loaded clan: its info, its members and the roles built for it from the clan settings.
    /// The player's own clan is one instance updated in place.
    /// </summary>
    public class ClanDataFull : ClanData, IClanDataFull
    {
        private readonly List<ClanMember> _members = new List<ClanMember>();

        public ClanDataFull(ClanInfo info, IList<Character> members) : base(info)
        {
            Update(info, members);
        }

        /// <summary>
        /// A clan with no id (-1), no name and no members; it stands in for "no clan".
        /// </summary>
        public static ClanDataFull CreateEmptyFullClan()
        {
            return new ClanDataFull(new ClanInfo(-1, string.Empty, 0, ClanInvitePolicy.OPEN, ClanInfo.Types.ClanEmblem.DefaultInstance,
                string.Empty, 0, 0, 0, null, null), new List<Character>());
        }

        /// <summary>
        /// Replaces the info and rebuilds roles and members; members without clan data get the
        /// default role.
        /// </summary>
        public void Update(ClanInfo info, IList<Character> members)
        {
            SetInfo(info);
            _members.Clear();
            foreach (Character character in members)
            {
                IClanRole role = character.HasClanMember ? GetRole(character.ClanMember.ClanMemberRole) : DefaultRole;
                int joinTime = character.HasClanMember ? character.ClanMember.JoinTime : 0;
                _members.Add(new ClanMember(role, character, character.HasClanMember ? character.ClanMember.ChestPeriodData : null, joinTime));
            }
        }

        public override IClanDataFull ConvertToFullInfo()
        {
            return this;
        }

        public void Edit(EditClanInfo newInfo)
        {
            SetInfo(newInfo.ApplyTo(Info));
        }

        public IEnumerable<IClanMemberDataProvider> Members
        {
            get { return _members.Cast<IClanMemberDataProvider>(); }
        }

        public IEnumerable<IClanRole> Roles
        {
            get { return RolesByType.Values; }
        }

        public IClanMemberDataProvider GetMember(int gameId)
        {
            return _members.FirstOrDefault(member => member.GameId == gameId);
        }

        public bool ContainsMember(int gameId)
        {
            return GetMember(gameId) != null;
        }

        public void AddMember(ClanMember member)
        {
            RemoveMember(member.GameId);
            _members.Add(member);
        }

        public void RemoveMember(int gameId)
        {
            _members.RemoveAll(member => member.GameId == gameId);
        }
    }
}
