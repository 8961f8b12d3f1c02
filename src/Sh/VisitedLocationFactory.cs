/*
 * Factory for plain visit locations that wraps the VisitPlayerResponse extension of a server
 * response in VisitLocationData.
 */
using Sh.ServerInteraction;
using Sh.LocationState;
using Sh.UnityUI.GuiSystem;
using Sh.Location;

namespace Sh
{
    public class VisitedLocationFactory : ILocationFactory
    {
        private readonly IMutableScreenManager _screenManager;

        public VisitedLocationFactory(IMutableScreenManager screenManager)
        {
            _screenManager = screenManager;
        }

        public ILocationState CreateDefaultState(LocationData data)
        {
            // The visit state needs no data, so the argument is ignored, unlike in the scout and
            // revenge factories.
            return VisitStateMain.CreateForVisit();
        }

        public BaseLocation CreateLocation(CustomizeCastleManager customizeCastle)
        {
            return new VisitedLocation(_screenManager, customizeCastle);
        }

        public LocationData CreateLocationData(BaseResponse locationResponse)
        {
            return new VisitLocationData(locationResponse.GetExtension<VisitPlayerResponse>(VisitPlayerResponse.Cmd));
        }
    }
}
