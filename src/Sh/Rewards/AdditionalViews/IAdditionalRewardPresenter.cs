/*
 * Fills an extra reward view; being contravariant, a presenter for a base view type also serves
 * derived views.
 */
namespace Sh.Rewards.AdditionalViews
{
    public interface IAdditionalRewardPresenter<in TAdditionalView> where TAdditionalView : IRectTransformHolder
    {
        void PrepareView(TAdditionalView view);
    }
}
