// Stand-in for the game's server (not the real product): a random unit sold in the shop — its shop
// good, the reward pack of the units it may give, and those units' generated kind (their potential).
namespace Server
{
    public partial class GameServer
    {
        // Settings section (field number of the package): DataHelper's UnitsData reads tag 50.
        private const int UnitsSettingsSection = 6;
        public const int RandomUnitGoodId = 6;
        public const int RandomUnitRewardPackId = 2;
        public const int GeneratedUnitId = 1;
        public const int GeneratedUnitMinPotential = 2;
        public const int GeneratedUnitMaxPotential = 4;
        private const int RandomUnitPriceGold = 300;
        // ShopGood.Types.Type RANDOM_REWARD_GOOD and its RandomRewardGood extension; Reward.Types.Type UNIT_REWARD
        // and its UnitReward extension
        private const int ShopGoodRandomReward = 6;
        private const int RandomRewardGoodField = 106;
        private const int RewardUnit = 3;
        private const int UnitRewardField = 102;

        /// <summary>
        /// ShopGood: id 1, type 2, price 3, category 4 (economy); RandomRewardGood: reward type 1, reward
        /// pack 2, name 3, icon 4, description 5.
        /// </summary>
        private static WireWriter RandomUnitGood()
        {
            return new WireWriter()
                    .Int(1, RandomUnitGoodId)
                    .Int(2, ShopGoodRandomReward)
                    .Message(3, ItemsResources(LocationGold, RandomUnitPriceGold))
                    .Int(4, 1)
                    .Message(RandomRewardGoodField, new WireWriter()
                            .Int(1, RewardUnit)
                            .Int(2, RandomUnitRewardPackId)
                            .String(3, "LID.Shop.RandomUnit")
                            .String(4, "random_unit")
                            .String(5, "LID.Shop.RandomUnit.Description"));
        }

        /// <summary>
        /// ReusableRewardPack: id 1, pack 2 (elements 1: reward 1): a unit of the generated kind (UnitReward:
        /// random unit 2, UnitInfoRandom: generated unit id 1).
        /// </summary>
        private static WireWriter RandomUnitRewardPack()
        {
            return new WireWriter()
                    .Int(1, RandomUnitRewardPackId)
                    .Message(2, new WireWriter().Message(1, new WireWriter().Message(1, new WireWriter()
                            .Int(1, RewardUnit)
                            .Message(UnitRewardField, new WireWriter().Message(2, new WireWriter().Int(1, GeneratedUnitId))))));
        }

        /// <summary>
        /// UnitsSettings: generated units 1 (GeneratedUnit: potential 1 as IntRange min 1 and max 2, id 5).
        /// </summary>
        private static void WriteRandomUnitSettings(WireWriter package)
        {
            package.Message(UnitsSettingsSection, new WireWriter().Message(1, new WireWriter()
                    .Message(1, new WireWriter().Int(1, GeneratedUnitMinPotential).Int(2, GeneratedUnitMaxPotential))
                    .Int(5, GeneratedUnitId)));
        }
    }
}
