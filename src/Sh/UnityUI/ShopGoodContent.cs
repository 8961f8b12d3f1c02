/*
 * Typed base for slot contents. Refresh ignores goods of another entity class, and logs and stops
 * on a content-type mismatch. It reruns PrepareData only when the good's id differs from the held
 * one, then always redraws through RefreshContent and OnRefreshView.
 */
using Sh.Utils.Log;

namespace Sh.UnityUI
{
    public abstract class ShopGoodContent<TShopGoodEntity> : BaseShopGoodContent
        where TShopGoodEntity : class, IShopGoodEntity
    {
        protected TShopGoodEntity ShopGoodEntity;

        protected abstract void PrepareData(TShopGoodEntity shopGood);

        public override void Refresh(IShopGoodEntity shopGood)
        {
            var goodEntity = shopGood as TShopGoodEntity;

            if (goodEntity != null)
                Refresh(goodEntity);
        }

        void Refresh(TShopGoodEntity shopGood)
        {
            if (shopGood.GetShopGoodType() != GetShopGoodType())
            {
                Logger.Error("Wrong good type " + shopGood.GetShopGoodType());
                return;
            }

            // A repeat refresh with the same id skips PrepareData, so the fields cached on the
            // first call stay in use.
            if (ShopGoodEntity == null || ShopGoodEntity.GetId() != shopGood.GetId())
            {
                ShopGoodEntity = shopGood;
                PrepareData(shopGood);
            }

            RefreshContent();
            OnRefreshView();
        }
    }
}
