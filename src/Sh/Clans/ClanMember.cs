using System.Collections.Generic;
using Sh.ServerInteraction;

namespace Sh.Clans
{
    /// <summary>
    /// A member of a loaded clan: the server's character with its role resolved against the
    /// clan's roles.
    /// </summary>
    public class ClanMember : IClanMemberDataProvider
    {
        public ClanMember(IClanRole role, Character character, ClanChestPeriodData chestPeriodData, int joinTime)
        {
            Role = role;
            Character = character;
            ChestPeriodData = chestPeriodData;
            JoinTime = joinTime;
        }

        public int GameId
        {
            get { return Character.Id; }
        }

        public string Name
        {
            get { return Character.Name; }
        }

        public int Level
        {
            get { return Character.Level; }
        }

        public int Rating
        {
            get { return Character.Rating; }
        }

        /// <summary>
        /// Resource pieces donated to clan mates in the current clan chest period.
        /// </summary>
        public int Donations
        {
            get { return ChestPeriodData == null ? 0 : ChestPeriodData.Donations; }
        }

        /// <summary>
        /// Clan resources earned for the clan in the current clan chest period.
        /// </summary>
        public int ClanResources
        {
            get { return ChestPeriodData == null ? 0 : ChestPeriodData.ClanResources; }
        }

        public IClanRole Role { get; set; }

        public Character Character { get; private set; }

        public ClanChestPeriodData ChestPeriodData { get; private set; }

        public int JoinTime { get; private set; }

        /// <summary>
        /// Higher rating first; equal ratings put the higher role first.
        /// </summary>
        public static int SortByRating(IClanMemberDataProvider lhs, IClanMemberDataProvider rhs)
        {
            int result = -lhs.Rating.CompareTo(rhs.Rating);
            return result != 0 ? result : -ClanChangeRoleOperationFactory.GetRank(lhs.Role).CompareTo(ClanChangeRoleOperationFactory.GetRank(rhs.Role));
        }

        public static int SortByDonations(IClanMemberDataProvider lhs, IClanMemberDataProvider rhs)
        {
            int result = -lhs.Donations.CompareTo(rhs.Donations);
            return result != 0 ? result : SortByRating(lhs, rhs);
        }

        public static int SortByClanResources(IClanMemberDataProvider lhs, IClanMemberDataProvider rhs)
        {
            int result = -lhs.ClanResources.CompareTo(rhs.ClanResources);
            return result != 0 ? result : SortByRating(lhs, rhs);
        }
    }
}
