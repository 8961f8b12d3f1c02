namespace Sh.Units
{
    /// <summary>
    /// Which way a unit faces on its portrait.
    /// </summary>
    public enum DirectionType
    {
        LEFT,
        RIGHT
    }
}
