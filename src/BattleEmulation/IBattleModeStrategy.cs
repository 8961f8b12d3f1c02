using Sh.Settings;

namespace BattleEmulation
{
    /// <summary>
    /// Decides, for one kind of battle, which units take part and when the battle is over.
    /// </summary>
    public interface IBattleModeStrategy
    {
        bool ShouldProcessUnit(BattleUnit unit);

        /// <summary>
        /// True when the battle is over, with its result in battleResult.
        /// </summary>
        bool TryFinishBattle(ref BattleResultType battleResult);
    }
}
