/*
 * Clan reward dialog that creates its distribute content and hides after distribution.
 */
namespace Sh.UnityUI
{
    public interface IDistributeClanRewardInfoDialog
    {
        DistributeClanRewardInfoContent CreateDistributeClanRewardContent();
        void HideAfterDistribute();
    }
}
