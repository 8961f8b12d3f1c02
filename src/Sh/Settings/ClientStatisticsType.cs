/*
 * Client-side UI events recorded as statistics.
 */
namespace Sh.Settings
{
    public enum ClientStatisticsType
    {
        RATE_GAME_CLICKED = 1,
        DIAMONDS_TAB_OPENED = 2,
        CUSTOMIZE_OPENED = 3,
        CUSTOMIZE_ITEM_CLICKED = 4,
    }
}
