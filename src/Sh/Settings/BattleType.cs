/*
 * Battle modes, numbered from one, with zero as unknown.
 */
namespace Sh.Settings
{
    public enum BattleType
    {
        UNKNOWN_BATTLE_TYPE = 0,
        PVE_BATTLE_TYPE = 1,
        PVP_BATTLE_TYPE = 2,
        INVASION_BATTLE_TYPE = 3,
        PORTAL_BATTLE_TYPE = 4,
        DUEL_BATTLE_TYPE = 5,
        TOURNEY_BATTLE_TYPE = 6,
        CLAN_BATTLE_TYPE = 7,
        CRUSADE_BATTLE_TYPE = 8,
        PVE_WITH_WAVES_BATTLE_TYPE = 9,
        /// <summary>
        /// NONE aliases zero, so it equals UNKNOWN_BATTLE_TYPE and a switch cannot use both as case
        /// labels.
        /// </summary>
        NONE = UNKNOWN_BATTLE_TYPE,
    }
}
