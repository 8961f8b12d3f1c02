namespace BattleEmulation
{
    /// <summary>
    /// What happens to a side's dead units when the battle changes zone.
    /// </summary>
    public interface IDeadUnitManagementStrategy
    {
        void AddUnit(BattleUnit unit);
        void OnFightReady();
    }
}
