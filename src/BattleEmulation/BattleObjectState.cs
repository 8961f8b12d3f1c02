namespace BattleEmulation
{
    /// <summary>
    /// What a battle object is doing in the current step.
    /// </summary>
    public enum BattleObjectState
    {
        None,
        Idle,
        Move,
        AbilityUse,
        Teleport,
        Disabled,
        Revive,
        Dead
    }
}
