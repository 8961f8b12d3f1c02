using Sh.Clans;
using Sh.Clans.ClanResource;
using Sh.ServerInteraction;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
    /// <summary>
    /// A clan member as the last season's list shows it: a member who was no pretender for that
    /// season's rewards counts no donations and no clan resources.
    /// </summary>
    public class ClanWarHistoryMemberInfo : IClanMemberDataProvider
    {
        private readonly IClanMemberDataProvider _member;
        private readonly PretenderForClanReward _pretender;

        public ClanWarHistoryMemberInfo(IClanMemberDataProvider member, PretenderForClanReward pretender)
        {
            _member = member;
            _pretender = pretender;
        }

        public int GameId => _member.GameId;

        public string Name => _member.Name;

        public int Level => _member.Level;

        public int Rating => _member.Rating;

        public int Donations => _pretender == null ? 0 : _pretender.GetDonates();

        public int ClanResources => _pretender == null ? 0 : _pretender.GetClanResources();

        public IClanRole Role => _member.Role;

        public int JoinTime => _member.JoinTime;

        public Character Character => _member.Character;
    }
}
