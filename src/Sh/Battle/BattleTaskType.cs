namespace Sh.Battle
{
    /// <summary>
    /// The kind of travel point a battle is asked for.
    /// </summary>
    public enum BattleTaskType
    {
        Pvp
    }
}
