/*
 * Decodes at most the first 20 bytes as UTF-8 for display, turning NUL characters into spaces and
 * giving "null" for null input.
 */
using System.Text;
using UnityEngine;

namespace Sh.Utils
{
    public static class ByteUtils
    {
        public static string GetFirstBytesAsPrintableString(byte[] bytes)
        {
            return bytes != null ? Encoding.UTF8.GetString(bytes, 0, Mathf.Min(bytes.Length, 20)).Replace('\0', ' ') : "null";
        }
    }
}
