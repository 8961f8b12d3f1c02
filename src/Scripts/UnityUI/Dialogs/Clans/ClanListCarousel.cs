/*
 * Carousel that shows ClanInfoItem data through ClanInfoCarouselItem views.
 */
using Sh.UnityUI;

namespace Scripts.UnityUI.Dialogs.Clans
{
	using Clans;

	public class ClanListCarousel : BaseCarousel<ClanInfoItem, ClanInfoCarouselItem>
	{
	}
}
