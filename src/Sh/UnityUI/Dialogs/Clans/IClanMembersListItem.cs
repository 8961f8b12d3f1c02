using Sh.Clans;

namespace Sh.UnityUI.Dialogs.Clans
{
    /// <summary>
    /// One row of a clan's member list: the member, its place in the current sort, and whether
    /// the player's own clan details (donations) are shown.
    /// </summary>
    public interface IClanMembersListItem
    {
        IClanMemberDataProvider Member { get; }

        int Place { get; }

        bool ShowExtendedInfo { get; }
    }
}
