namespace Sh {
    /// <summary>
    /// The session's presents as the purchase dialog sees them.
    /// </summary>
    public interface IPresentsController {
        int GetReservedPresentsCount(IPresentData present);
    }

    /// <summary>
    /// The presents of a character changed; addedOrRemoved is false when only their state did.
    /// </summary>
    public delegate void PresentsChangedDelegate(int characterId, bool addedOrRemoved);
}
