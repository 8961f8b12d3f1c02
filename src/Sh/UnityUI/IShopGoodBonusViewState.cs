/*
 * Shop good bonus state: a float play time and a refresh of a bonus view controller.
 */
namespace Sh.UnityUI
{
    public interface IShopGoodBonusViewState
    {
        float GetTimeToPlay();
        void Refresh(ShopGoodBonusViewController bonusViewController);
    }
}
