/*
 * Fills a reward list's shop card: the good's icon applier draws the icon, and the name is built
 * from the rewards the good holds. There is no long description, so an empty string is returned.
 */
using System.Linq;
using Sh.Rewards;
using Sh.Shop.ShopGoods;
using UnityEngine;
using Image = UnityEngine.UI.Image;

namespace Sh.UnityUI
{
    /// <summary>
    /// A reward list's card: its icon, named by the rewards it holds.
    /// </summary>
    public class ShopGoodContentRewardList : ShopGoodContent<RewardListGoodEntity>
    {
        [SerializeField]
        Image _icon;

        public override ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.RewardList;
        }

        protected override void PrepareData(RewardListGoodEntity shopGood)
        {
        }

        public override void RefreshContent()
        {
            ShopGoodEntity.GetIconApplier().Apply(_icon);
        }

        public override string GetLocalizedName()
        {
            // Each reward is named through RewardsHelper and the names are joined with ", ", so
            // two rewards give "A, B" and an empty list gives an empty name.
            return string.Join(", ", ShopGoodEntity.Rewards.Select(RewardsHelper.GetLocalizedName).ToArray());
        }

        public override string GetLocalizedLongDescription()
        {
            return string.Empty;
        }
    }
}
