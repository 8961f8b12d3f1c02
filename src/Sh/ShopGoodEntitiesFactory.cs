/*
 * Turns shop good data into typed shop good entities and builds grouped views over goods.
 * CreateShopGoodEntity looks up the good's type in a static table of generic Create methods. Each
 * entry pairs a data extension type with the entity class that wraps it. A type with no entry gets
 * a warning and a shared empty entity instead of an exception. CreateShopGoodGroup handles only
 * gemstone views and returns null for every other view type.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace Sh
{
    public static class ShopGoodEntitiesFactory
    {
        /// <summary>
        /// One signature shared by every closed BaseShopGoodEntity&lt;,&gt;.Create, so methods of
        /// different generic types can sit in one table.
        /// </summary>
        private delegate IShopGoodEntity BuildShopGoodEntityFromDataDelegate(ShopGood data, IShop shop);

        /// <summary>
        /// A new good type needs an entry here; without one it falls through to the empty entity
        /// below. A duplicate key would make the initializer throw when the class is first used.
        /// </summary>
        private static readonly Dictionary<ShopGood.Types.Type, BuildShopGoodEntityFromDataDelegate> ShopGoodEntityFactoryMethods
            = new Dictionary<ShopGood.Types.Type, BuildShopGoodEntityFromDataDelegate>
            {
                {ShopGood.Types.Type.ROOM_GOOD, BaseShopGoodEntity<RoomGood, RoomGoodEntity>.Create},
                {ShopGood.Types.Type.CHEST_GOOD, BaseShopGoodEntity<ChestGood, ChestGoodEntity>.Create},
                {ShopGood.Types.Type.DIAMOND_GOOD, BaseShopGoodEntity<DiamondGood, DiamondGoodEntity>.Create},
                {ShopGood.Types.Type.CRAFT_PIECE_GOOD, BaseShopGoodEntity<CraftPieceGood, CraftPieceGoodEntity>.Create},
                {ShopGood.Types.Type.EQUIPMENT_GOOD, BaseShopGoodEntity<EquipmentGood, EquipmentGoodEntity>.Create},
                {ShopGood.Types.Type.RANDOM_REWARD_GOOD, BaseShopGoodEntity<RandomRewardGood, RandomRewardGoodEntity>.Create},
                {ShopGood.Types.Type.PORTAL_SPELL_GOOD, BaseShopGoodEntity<PortalSpellGood, PortalSpellGoodEntity>.Create},
                {ShopGood.Types.Type.SOUL_MODIFIER_GOOD, BaseShopGoodEntity<SoulModifierGood, SoulModifierGoodEntity>.Create},
                {ShopGood.Types.Type.PERIODIC_CHEST_GOOD, BaseShopGoodEntity<PeriodicChestGood, PeriodicChestGoodEntity>.Create},
                {ShopGood.Types.Type.RELATIVE_RESOURCE_GOOD, BaseShopGoodEntity<RelativeResourceGood, RelativeResourceGoodEntity>.Create},
                {ShopGood.Types.Type.ANIMAL_GOOD, BaseShopGoodEntity<AnimalGood, AnimalGoodEntity>.Create},
                {ShopGood.Types.Type.PREMIUM_GOOD, BaseShopGoodEntity<PremiumGood, PremiumGoodEntity>.Create},
                {ShopGood.Types.Type.AUTO_CLICKER_GOOD, BaseShopGoodEntity<AutoClickerGood, AutoClickerGoodEntity>.Create},
                {ShopGood.Types.Type.GENERATED_EQUIPMENT_GOOD, BaseShopGoodEntity<GeneratedEquipmentGood, GeneratedEquipmentGoodEntity>.Create},
                {ShopGood.Types.Type.ADS_CHEST_GOOD, BaseShopGoodEntity<AdsChestGood, AdsChestGoodEntity>.Create},
                {ShopGood.Types.Type.REWARD_LIST_GOOD, BaseShopGoodEntity<RewardListGood, Sh.Shop.ShopGoods.RewardListGoodEntity>.Create},
            };

        public static IShopGoodEntity CreateShopGoodEntity(ShopGood shopGood, IShop shop)
        {
            // Checks the key before the indexer so an unmapped type never reaches the indexer's
            // KeyNotFoundException.
            if (ShopGoodEntityFactoryMethods.ContainsKey(shopGood.Type))
                return ShopGoodEntityFactoryMethods[shopGood.Type].Invoke(shopGood, shop);

            Sh.Utils.Log.Logger.WarningFormat("Unknown shop good type {0}, create empty shop good entity", shopGood.Type);
            // Every unknown good gets this same singleton, so callers must not rely on a distinct
            // object per good.
            return EmptyGoodEntity.Instance;
        }

        public static IShopGoodGroup CreateShopGoodGroup(ShopGoodView data, IList<ShopGood> allShopGoods, IShop shop)
        {
            switch (data.Type)
            {
                case ShopGoodView.Types.Type.GEMSTONE_VIEW:
                    // The group gets the full list of goods, not only its members, together with
                    // the gemstone extension read from the view.
                    return new GemstoneChestsGoodGroupEntity(data.GetExtension(GemstoneGoodView.Ext), allShopGoods, shop);
                default:
                    // Callers must handle null for any non-gemstone view.
                    return null;
            }
        }
    }
}
