/*
 * Turns integers and integer ranges into text with a space between each group of three digits, and
 * counts the single-character edits that separate two strings. FormatRange builds on FormatInt,
 * which writes digits by hand into a char buffer, while FormatLong gets the same grouping from a
 * shared NumberFormatInfo.
 */
using System.Globalization;
using UnityEngine;

namespace Sh
{
    public static class StringUtils
    {
        private static readonly char[] digits = "0123456789".ToCharArray();

        /// <summary>
        /// With a space as the group separator and no decimals, the "n" format turns 1234567 into
        /// "1 234 567".
        /// </summary>
        private static readonly NumberFormatInfo Formatter = new NumberFormatInfo
        {
            NumberGroupSeparator = " ",
            NumberDecimalDigits = 0
        };

        /// <summary>
        /// Equal bounds give one number; otherwise "min-max", e.g. (1000, 2500, "x") gives "x1
        /// 000-2 500". A null prefix adds nothing.
        /// </summary>
        public static string FormatRange(int min, int max, string prefix = null)
        {
            var range = min != max ? string.Format("{0}-{1}", FormatInt(min), FormatInt(max)) : FormatInt(min);

            return prefix != null ? prefix + range : range;
        }

        public static string FormatLong(long number)
        {
            return number.ToString("n", Formatter);
        }

        public static string FormatInt(this int number)
        {
            if (number == 0)
            {
                return "0";
            }

            // Fourteen chars fit the widest int: ten digits, three spaces and a minus sign. The
            // buffer fills from the right, and pos is the next free slot.
            const int maxLength = 14;
            var pos = maxLength - 1;
            var buffer = "00000000000000".ToCharArray();

            var negative = number < 0;
            if (negative)
            {
                number = -number;
            }

            do
            {
                // maxLength - pos is one more than the chars written, so a space goes in before
                // the 4th, 7th and 10th digit from the right. The space is only added before a
                // digit, so there is never a leading space.
                if ((maxLength - pos) % 4 == 0)
                {
                    buffer[pos--] = ' ';
                }
					
                buffer[pos--] = digits[number % 10];
                number /= 10;
            } while (number != 0);

            if (negative)
            {
                buffer[pos--] = '-';
            }
       
            // For 1234567, pos ends at 4, so this takes 9 chars from index 5: "1 234 567".
            return new string(buffer, pos + 1, maxLength - 1 - pos);
        }
        
        /// <summary>
        /// Алгоритм Левенштейна - это способ определения минимального количества операций 
        /// вставки одного символа, замены одного символа на другой или удаления одного символа,
        /// необходимых для превращения одной строки в другую.
        /// Регистр учитывается.
        /// </summary>
        public static int LevenshteinDistance(string s, string t)
        {
            // d[i, j] is the distance between the first i chars of s and the first j chars of t,
            // so d[n, m] is the answer; "kitten" and "sitting" give 3.
            var n = s.Length;
            var m = t.Length;
            var d = new int[n + 1, m + 1];

            // Step 1
            if (n == 0)
            {
                return m;
            }

            if (m == 0)
            {
                return n;
            }

            // Step 2
            for (var i = 0; i <= n; d[i, 0] = i++)
            {
            }

            for (var j = 0; j <= m; d[0, j] = j++)
            {
            }

            // Step 3
            for (var i = 1; i <= n; i++)
            {
                //Step 4
                for (var j = 1; j <= m; j++)
                {
                    // Step 5
                    var cost = (t[j - 1] == s[i - 1]) ? 0 : 1;

                    // Step 6
                    d[i, j] = Mathf.Min(
                        Mathf.Min(d[i - 1, j] + 1, d[i, j - 1] + 1),
                        d[i - 1, j - 1] + cost);
                }
            }

            // Step 7
            return d[n, m];
        }
    }
}
