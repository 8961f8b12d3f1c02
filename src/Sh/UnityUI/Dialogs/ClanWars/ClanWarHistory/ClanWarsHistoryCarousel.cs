/*
 * Carousel that binds history entry data to its item views.
 */
namespace Sh.UnityUI.Dialogs.ClanWars.ClanWarHistory
{
	public class ClanWarsHistoryCarousel : BaseCarousel<ClanWarHistoryCarouselData, ClanWarsHistoryCarouselItem>
	{

	}
}
