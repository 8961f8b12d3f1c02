/*
 * Pairs a clan member with their server reward status for the reward distribution list. Every
 * getter reads the wrapped member on each call, so the values follow the member data.
 */
using Sh.ServerInteraction;

namespace Sh.Clans.ClanResource
{
    /// <summary>
    /// A clan member who may get a reward of the previous period, with what he did for the clan.
    /// </summary>
    public class PretenderForClanReward
    {
        /// <summary>
        /// Held by reference, not copied, so later changes to the member show through.
        /// </summary>
        private readonly IClanMemberDataProvider _member;
        private readonly ClanMemberRewardStatus _status;

        public PretenderForClanReward(IClanMemberDataProvider member, ClanMemberRewardStatus status)
        {
            _member = member;
            _status = status;
        }

        public int GetId()
        {
            return _member.GameId;
        }

        public Character GetCharacter()
        {
            return _member.Character;
        }

        public IClanRole GetClanRole()
        {
            return _member.Role;
        }

        public int GetDonates()
        {
            return _member.Donations;
        }

        public int GetClanResources()
        {
            return _member.ClanResources;
        }

        public ClanMemberRewardStatus GetRewardStatus()
        {
            return _status;
        }

        /// <summary>
        /// Only READY_FOR_COLLECT allows a reward to be given; any other status refuses.
        /// </summary>
        public bool CanGiveReward()
        {
            return _status == ClanMemberRewardStatus.READY_FOR_COLLECT;
        }
    }
}
