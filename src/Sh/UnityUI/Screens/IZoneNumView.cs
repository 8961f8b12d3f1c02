namespace Sh.UnityUI.Screens
{
    /// <summary>
    /// The battle screen's display of the wave (zone) the battle is at.
    /// </summary>
    public interface IZoneNumView
    {
        void UpdateZoneNum(int zoneNum);
    }
}
