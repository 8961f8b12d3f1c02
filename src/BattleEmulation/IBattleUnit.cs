namespace BattleEmulation
{
    /// <summary>
    /// A unit on the field that the calculator creates: a regular unit or a snail.
    /// </summary>
    public interface IBattleUnit
    {
        int Id { get; }
        bool CanMove { get; }
        double LifeTime { get; set; }
    }
}
