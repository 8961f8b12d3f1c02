/*
 * Presenter that prepares both the random equipment reward view and its description view.
 */
namespace Sh.Rewards.AdditionalViews
{
    public interface IRandomEquipmentRewardPresenter : IAdditionalRewardPresenter<IRandomEquipmentRewardView>
    {
        void PrepareDescriptionView(IRandomEquipmentRewardDescriptionView view);
    }
}
