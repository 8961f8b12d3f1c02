/*
 * Feature kinds for A/B tests exchanged with the server; zero marks an unknown feature type.
 */
namespace Sh.ServerInteraction
{
    public enum ABFeatureType
    {
        UNKNOWN_FEATURE_TYPE = 0,
        ONE_SHOT_OFFER = 1,
        DIAMOND_GOODS_VIEW = 2,
        REDUCED_MAINSCREEN = 3,
        CHEST_PRICES = 4,
        OFFER_VIEW = 5,
        OFFER_ACTIVITY_TIME = 6,
    }
}
