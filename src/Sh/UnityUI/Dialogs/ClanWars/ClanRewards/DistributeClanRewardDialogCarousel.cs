/*
 * Binds the distribution rows' item data to their carousel item view.
 */
namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
    public class DistributeClanRewardDialogCarousel : BaseCarousel<DistributeClanRewardDialogCarouselItemData, DistributeClanRewardDialogCarouselItem>
    {
    }
}
