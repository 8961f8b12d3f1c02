/*
 * Caches Screen.dpi on first read, using 96 when Unity reports 0 because the value is unknown.
 */
using UnityEngine;

namespace Sh
{
    public static class ScreenUtils
    {
        private static float dpi;

        public static float DPI
        {
            get
            {
                if(dpi == 0)
                {
                    dpi = Screen.dpi != 0 ? Screen.dpi : 96;
                }

                return dpi;
            }
        }
    }
}
