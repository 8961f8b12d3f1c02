namespace BattleEmulation
{
    /// <summary>
    /// What a BattleEvent records; each event class's Init takes its type.
    /// </summary>
    public enum BattleEventType
    {
        WaitAction,
        UnitCreate,
        UnitDestroy,
        UnitDeath,
        UnitMoveBegin,
        UnitMoveDone,
        UnitMaxHealthChanged,
        AbilityUse,
        AbilityResultBegin,
        AbilityResult,
        AbilityResultEnd,
        AbilityBuff,
        DropAbility,
        SetGlobalDebuff,
        ShowCustomEffect,
        ChangeZone,
        BattleDone
    }
}
