/*
 * Comparison operators: equal, less, less or equal, more, and more or equal.
 */
namespace Sh.Settings
{
    public enum CompareType
    {
        EQUAL = 1,
        LESS = 2,
        LESS_OR_EQUAL = 3,
        MORE = 4,
        MORE_OR_EQUAL = 5,
    }
}
