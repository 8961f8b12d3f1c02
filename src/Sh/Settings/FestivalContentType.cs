/*
 * Kinds of festival content. The binder context takes these values to fetch content providers and
 * data extensions; NONE is zero.
 */
namespace Sh.Settings
{
    public enum FestivalContentType
    {
        NONE = 0,
        LOTTERY = 1,
        CURRENCY_DROP = 2,
        OBJECT_ON_LOCATION = 3,
        SHOW_ADS = 4,
        SHOP = 5,
        COMMANDER_PATH = 6,
        CURRENCY_SHOP = 7,
        TOP = 8,
        COLLECTION = 9,
        TRAVEL_ZONE = 10,
        GLOBAL_PROGRESS = 11,
    }
}
