namespace Sh
{
    /// <summary>
    /// Whose location is loaded and why: none, the player's own, a visited one, one scouted for a
    /// PvP attack or for a revenge.
    /// </summary>
    public enum LocationType
    {
        None,
        OurNormal,
        Visit,
        Pvp,
        Revenge
    }
}
