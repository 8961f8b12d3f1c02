namespace Sh
{
    /// <summary>
    /// Where on the location a customized (weather) sound plays.
    /// </summary>
    public enum LocationSoundPlacement
    {
        WeatherMain,
        Sky,
        Waterfall,
        Background
    }
}
