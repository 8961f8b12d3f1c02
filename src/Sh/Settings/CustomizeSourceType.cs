/*
 * Where a customization item comes from: lottery, collections or festival zone.
 */
namespace Sh.Settings
{
    public enum CustomizeSourceType
    {
        CUSTOMIZE_SOURCE_LOTTERY = 1,
        CUSTOMIZE_SOURCE_COLLECTIONS = 2,
        CUSTOMIZE_SOURCE_FESTIVAL_ZONE = 3,
    }
}
