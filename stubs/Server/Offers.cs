// Stand-in for the game's server (not the real product): the offers in the settings package and
// the offer each player is given in the location.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // Settings section (field number of the package)
        private const int OfferSettingsSection = 72;
        // Extension fields
        private const int RewardsOfferField = 100;
        private const int RewardsOfferStateField = 110;
        // Offer.Types.Type
        private const int OfferRewards = 1;
        // The stand-in's offer: gold for real money, active for a day from the player's
        // registration.
        public const int GoldOfferId = 1;
        public const int GoldOfferGold = 500;
        private const int OfferSeconds = 24 * 3600;

        /// <summary>
        /// OfferSettings: offers 1 (id 1, type 2, purchase 8, display 9: news message 3 (title 1,
        /// text 2, image 3), window scheme 6 (texts 1: text 1, anchor 2, place 3 (size 1, upper left
        /// 2, lower right 3, positions: row 1, column 2); reward cells 2: size 1, position 2),
        /// screen icon 7, close confirm icon 8; RewardsOffer extension 100).
        /// </summary>
        public static void WriteOfferSettings(WireWriter package)
        {
            package.Message(OfferSettingsSection, new WireWriter()
                    .Message(1, new WireWriter()
                            .Int(1, GoldOfferId)
                            .Int(2, OfferRewards)
                            .Message(8, RealPrice(2.99f, "offer.gold"))
                            .Message(9, new WireWriter()
                                    .Message(3, new WireWriter()
                                            .String(1, "LID.Offer.Gold.Title")
                                            .String(2, "LID.Offer.Gold.Text")
                                            .String(3, "offerGold"))
                                    .Message(6, new WireWriter()
                                            .Message(1, new WireWriter()
                                                    .String(1, "LID.Offer.Gold.Description")
                                                    .Int(2, 0)
                                                    .Message(3, new WireWriter()
                                                            .Int(1, 0)
                                                            .Message(2, new WireWriter().Int(1, 0).Int(2, 0))
                                                            .Message(3, new WireWriter().Int(1, 1).Int(2, 3))))
                                            .Message(2, new WireWriter()
                                                    .Int(1, 1)
                                                    .Message(2, new WireWriter().Int(1, 0).Int(2, 0))))
                                    .String(7, "offerGoldIcon")
                                    .String(8, "offerGoldClose"))
                            .Message(RewardsOfferField, new WireWriter())));
        }

        /// <summary>
        /// The location's offer (LocationResponse offers 5): offer id 1, activate time 2, complete
        /// time 3; RewardsOfferState extension 110: rewards 1.
        /// </summary>
        private WireWriter GoldOfferState(Player player)
        {
            return new WireWriter()
                    .Int(1, GoldOfferId)
                    .Int(2, player.RegistrationTime)
                    .Int(3, player.RegistrationTime + OfferSeconds)
                    .Message(RewardsOfferStateField, new WireWriter().Message(1, GoldReward(GoldOfferGold)));
        }
    }
}
