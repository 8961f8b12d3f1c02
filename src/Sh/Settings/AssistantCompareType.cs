/*
 * Comparison direction for assistant conditions: more or less.
 */
namespace Sh.Settings
{
    public enum AssistantCompareType
    {
        COMPARE_MORE = 1,
        COMPARE_LESS = 2,
    }
}
