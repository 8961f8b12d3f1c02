namespace BattleEmulation
{
    /// <summary>
    /// The clock that stamps battle events.
    /// </summary>
    public interface IBattleTimeProvider
    {
        double BattleTime { get; }
    }
}
