/*
 * Builds the view for a random equipment reward from its presenter.
 */
namespace Sh.Rewards.AdditionalViews
{
    public interface IAdditionalRewardViewFactory
    {
        IRandomEquipmentRewardView CreateRandomRewardView(IRandomEquipmentRewardPresenter presenter);
    }
}
