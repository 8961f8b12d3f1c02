using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Clans
{
    /// <summary>
    /// Read-only view over a server ClanInfo.
    /// </summary>
    public class ClanData : IClanData
    {
        protected ClanInfo Info;
        protected Dictionary<ClanMemberRole, IClanRole> RolesByType;

        public ClanData(ClanInfo info)
        {
            SetInfo(info);
        }

        /// <summary>
        /// The roles are rebuilt with the info, since the clan's role aliases are part of it.
        /// </summary>
        protected void SetInfo(ClanInfo info)
        {
            Info = info;
            RolesByType = DataHelper.Clans.CreateRolesForClan(info);
        }

        /// <summary>
        /// Higher rating first, then the higher clan war rating.
        /// </summary>
        public static int SortClansByRatings(IClanData lhs, IClanData rhs)
        {
            int result = -lhs.Rating.CompareTo(rhs.Rating);
            return result != 0 ? result : -lhs.ClanWarRating.CompareTo(rhs.ClanWarRating);
        }

        public int MaxMembersCount
        {
            get { return DataHelper.Clans.MaxClanMembersCount; }
        }

        /// <summary>
        /// Members without a role, and join requests, get the SOLDIER role.
        /// </summary>
        public IClanRole DefaultRole
        {
            get { return GetRole(ClanMemberRole.SOLDIER); }
        }

        public IClanRole GetRole(ClanMemberRole role)
        {
            IClanRole result;
            if (RolesByType.TryGetValue(role, out result))
            {
                return result;
            }
            Logger.Error("ClanData.GetRole no role " + role);
            return DataHelperClans.RoleError;
        }

        public int Id
        {
            get { return Info.Id; }
        }

        public string Name
        {
            get { return Info.Name; }
        }

        public string Description
        {
            get { return Info.Description; }
        }

        public int Rating
        {
            get { return Info.Rating; }
        }

        public int ClanWarRating
        {
            get { return Info.ClanWarRating; }
        }

        public int MembersCount
        {
            get { return Info.MembersCount; }
        }

        public int MinRatingToJoin
        {
            get { return Info.MinRatingToJoin; }
        }

        public ClanInvitePolicy InvitePolicy
        {
            get { return Info.InvitePolicy; }
        }

        public ClanInfo.Types.ClanEmblem Emblem
        {
            get { return Info.Standard; }
        }

        public Settings.Locale Locale
        {
            get { return DataHelper.Locales.GetLocale(Info.Locale); }
        }

        /// <summary>
        /// A full clan without members yet; the clan info request fills them in.
        /// </summary>
        public virtual IClanDataFull ConvertToFullInfo()
        {
            return new ClanDataFull(Info, new List<Character>());
        }

        public ClanInfo AsProto()
        {
            return Info;
        }
    }
}
