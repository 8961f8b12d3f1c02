/*
 * Categories numbered 1 to 7, with ALL_CATEGORIES set apart at 100, outside that run.
 */
namespace Sh.Settings
{
    public enum CategoryType
    {
        ECONOMY_CATEGORY = 1,
        TRAINING_CATEGORY = 2,
        SUPPORT_CATEGORY = 3,
        CHEST_CATEGORY = 4,
        DIAMOND_CATEGORY = 5,
        PORTAL_CATEGORY = 6,
        MISC_CATEGORY = 7,

        ALL_CATEGORIES = 100,
    }
}
