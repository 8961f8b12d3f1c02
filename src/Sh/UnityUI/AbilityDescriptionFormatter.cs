using System.Globalization;

namespace Sh.UnityUI
{
    /// <summary>
    /// Formats the numbers put into ability descriptions and colours them with rich-text tags.
    /// </summary>
    public static class AbilityDescriptionFormatter
    {
        /// <summary>
        /// An empty colour leaves the text as it is.
        /// </summary>
        public static string Colorize(string text, string color)
        {
            return string.IsNullOrEmpty(color) ? text : string.Format("<color={0}>{1}</color>", color, text);
        }

        public static string FormatInt(int value)
        {
            return StringUtils.FormatInt(value);
        }

        /// <summary>
        /// At most one decimal, none when it is zero: 1.5 gives "1.5", 2.0 gives "2".
        /// </summary>
        public static string FormatFloat(float value)
        {
            return value.ToString("0.#", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A share such as 0.25 as a whole percentage, "25%".
        /// </summary>
        public static string FormatPercent(float value)
        {
            return FormatInt(UnityEngine.Mathf.RoundToInt(value * 100)) + "%";
        }
    }
}
