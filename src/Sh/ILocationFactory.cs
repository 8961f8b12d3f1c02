using Sh.Location;
using Sh.ServerInteraction;

namespace Sh
{
    /// <summary>
    /// Builds one kind of location (home, visited, scouted...) from the server's response: its
    /// data, the location object and the state it starts in.
    /// </summary>
    public interface ILocationFactory
    {
        LocationData CreateLocationData(BaseResponse locationResponse);
        BaseLocation CreateLocation(CustomizeCastleManager customizeCastle);
        ILocationState CreateDefaultState(LocationData data);
    }
}
