namespace Sh.UnityUI.Screens
{
    /// <summary>
    /// One wave marker in the battle screen's row of waves.
    /// </summary>
    public interface IWavePointView
    {
        int WaveNum { get; }
        void SetState(WavePointState state);
        void Destroy();
    }
}
