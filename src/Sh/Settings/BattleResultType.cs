/*
 * Battle outcomes; LOSE is an alias with the same value as DEFEAT.
 */
namespace Sh.Settings
{
    public enum BattleResultType
    {
        WIN = 1,
        DEFEAT = 2,
        ALL_DEFEAT = 3,
        TIMEOUT = 4,
        DRAW_REPEAT_BATTLE = 5,
        LOSE = DEFEAT,
    }
}
