namespace Sh.UnityUI.ScreenSafeFields
{
    /// <summary>
    /// Which of the screen's safe fields (notch and rounded-corner margins) a layout follows.
    /// </summary>
    public enum ScreenSafeFieldPosition
    {
        Horizontal,
        Bottom,
        Top,
        All,
    }
}
