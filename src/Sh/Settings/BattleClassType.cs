namespace Sh.Settings
{
    /// <summary>
    /// Battle class of a unit; MOB values are used for monsters.
    /// </summary>
    public enum BattleClassType
    {
        UNKNOWN_BATTLE_CLASS_TYPE = 0,
        TANK = 1,
        RANGER = 2,
        MAGE = 3,
        MOBBOSS = 4,
        MOBTANK = 5,
        MOBRANGER = 6,
        MOBMAGE = 7,
        // Names other callers use for the unknown class.
        NONE = UNKNOWN_BATTLE_CLASS_TYPE,
        None = UNKNOWN_BATTLE_CLASS_TYPE,
        FIRST = UNKNOWN_BATTLE_CLASS_TYPE,
    }
}
