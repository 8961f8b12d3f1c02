/*
 * Extension that reports whether any object reference is not null.
 */
namespace Sh
{
    public static class ObjectExtensions
    {
        public static bool IsNotNull(this object value)
        {
            return value != null;
        }
    }
}
