namespace Sh.Battle.DisplayController
{
    /// <summary>
    /// The battle clock as the battle screen shows it.
    /// </summary>
    public interface IBattleTimer
    {
        float GetTimeFromStart();
        float GetLeftTime();
    }
}
