/*
 * Carousel that shows IClanMembersListItem data through ClanMemberCarouselItem views.
 */
namespace Sh.UnityUI.Dialogs.Clans
{
  using Clans;

    public class ClanMembersCarousel : BaseCarousel<IClanMembersListItem, ClanMemberCarouselItem>
    {
    }
}
