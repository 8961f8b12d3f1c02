namespace BattleEmulation
{
    /// <summary>
    /// The object that has claimed to revive a dead unit.
    /// </summary>
    public interface IResurrector
    {
        /// <summary>
        /// True once the claim no longer holds, so the dead unit may be claimed again.
        /// </summary>
        bool ShouldInvalidateResurrector();
    }
}
