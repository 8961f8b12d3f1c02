using System;

namespace Sh.UnityUI
{
    public static class DelegateExtensions
    {
        /// <summary>
        /// Calls the action if it has any listener.
        /// </summary>
        public static void SafeInvoke(this Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        public static void SafeInvoke<T>(this Action<T> action, T value)
        {
            if (action != null)
            {
                action(value);
            }
        }
    }
}
