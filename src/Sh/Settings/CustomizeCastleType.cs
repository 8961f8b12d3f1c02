/*
 * Castle parts that customization can change, from the flag and rooftop to the bridge, background
 * and weather.
 */
namespace Sh.Settings
{
    public enum CustomizeCastleType
    {
        CUSTOMIZE_FLAG = 1,
        CUSTOMIZE_ROOFTOP = 2,
        CUSTOMIZE_WALLS = 3,
        CUSTOMIZE_WINDOWS = 4,
        CUSTOMIZE_BRIDGE = 5,
        CUSTOMIZE_BACKGROUND = 6,
        CUSTOMIZE_WEATHER = 7,
    }
}
