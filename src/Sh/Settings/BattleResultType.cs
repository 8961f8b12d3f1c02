namespace Sh.Settings
{
    /// <summary>
    /// Outcome of a battle.
    /// </summary>
    public enum BattleResultType
    {
        WIN = 1,
        DEFEAT = 2,
        ALL_DEFEAT = 3,
    }
}
