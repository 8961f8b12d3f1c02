/*
 * A static pass-through from the Log, Warning and Error methods to the matching methods of Logger
 * in Sh.Utils.Log.
 */
using Sh.Utils.Log;

namespace BattleEmulation
{
    public static class PortableLog
    {
        public static void Log(string message)
        {
            Logger.Log(message);
        }

        public static void Warning(string message)
        {
            Logger.Warning(message);
        }

        public static void Error(string message)
        {
            Logger.Error(message);
        }
    }
}
