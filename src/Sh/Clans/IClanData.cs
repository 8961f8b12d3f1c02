using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Clans
{
    /// <summary>
    /// A clan as search results, tops and chat authors show it.
    /// </summary>
    public interface IClanData
    {
        int Id { get; }

        string Name { get; }

        string Description { get; }

        int Rating { get; }

        int ClanWarRating { get; }

        int MembersCount { get; }

        int MinRatingToJoin { get; }

        ClanInvitePolicy InvitePolicy { get; }

        ClanInfo.Types.ClanEmblem Emblem { get; }

        Settings.Locale Locale { get; }

        int MaxMembersCount { get; }

        IClanRole DefaultRole { get; }

        IClanRole GetRole(ClanMemberRole role);

        IClanDataFull ConvertToFullInfo();
    }

    /// <summary>
    /// A loaded clan with its members and its roles.
    /// </summary>
    public interface IClanDataFull : IClanData
    {
        IEnumerable<IClanMemberDataProvider> Members { get; }

        IEnumerable<IClanRole> Roles { get; }

        IClanMemberDataProvider GetMember(int gameId);

        bool ContainsMember(int gameId);

        ClanInfo AsProto();
    }
}
