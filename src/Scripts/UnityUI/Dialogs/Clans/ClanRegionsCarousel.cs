/*
 * Carousel that shows ClanRegionItem data through ClanRegionCarouselItem views.
 */
using Sh.UnityUI;

namespace Scripts.UnityUI.Dialogs.Clans
{
    public class ClanRegionsCarousel : BaseCarousel<ClanRegionItem, ClanRegionCarouselItem>
    {
    }
}
