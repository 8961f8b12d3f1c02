/*
 * Adds a substring check to StringBuilder by building its whole string first.
 */
using System.Text;

namespace Sh.UnityUI
{
    public static class StringBuilderExtensions
    {
        public static bool Contains(this StringBuilder builder, string value)
        {
            return builder.ToString().Contains(value);
        }
    }
}
