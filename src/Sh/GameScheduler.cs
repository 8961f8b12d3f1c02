namespace Sh
{
    /// <summary>
    /// Lengths of the game's calendar periods, in seconds of server time.
    /// </summary>
    public static class GameScheduler
    {
        public const int SecsInDay = 24 * 60 * 60;
    }
}
