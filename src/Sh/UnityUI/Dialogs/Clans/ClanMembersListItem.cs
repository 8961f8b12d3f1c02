/*
 * Immutable row data for the members carousel: the member, its 1-based place in the current order,
 * and whether extended info is shown.
 */
namespace Sh.UnityUI.Dialogs.Clans
{
    using Sh.Clans;

    public class ClanMembersListItem : IClanMembersListItem
    {
        public IClanMemberDataProvider Member { get; private set; }
        public int Place { get; private set; }
        public bool ShowExtendedInfo { get; private set; }

        public ClanMembersListItem(IClanMemberDataProvider member, int place, bool isExtended)
        {
            ShowExtendedInfo = isExtended;
            Member = member;
            Place = place;
        }
    }
}
