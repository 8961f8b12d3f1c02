/*
 * Looks up the crusade shop's goods and wrapper in DataHelper.Crusade by a stored throne room
 * grade on every call, and buys through one shared crusade strategy.
 */
using System.Collections.Generic;
using Sh.Restrictions;
using static Sh.Settings.Shop;
using Sh.Shop;

namespace Sh
{
    public class CrusadeShop : BaseShop
    {
        private int _currentThroneRoomGrade;

        /// <summary>
        /// Must be called before GetWrapper or GetShopGoods; until then the grade is 0.
        /// </summary>
        public void SetCurrentThroneRoomGrade(int throneRoomGrade)
        {
            _currentThroneRoomGrade = throneRoomGrade;
        }

        public AdditionalShopWrapper GetWrapper()
        {
            return DataHelper.Crusade.GetShop(_currentThroneRoomGrade);
        }

        public override List<IShopGoodEntity> GetShopGoods()
        {
            return DataHelper.Crusade.GetShop(_currentThroneRoomGrade).GetAllShopGoods();
        }

        public override IPurchaseStrategy CreateSimpleStrategy()
        {
            return CrusadePurchaseStrategy.Instance;
        }
    }
}
