/*
 * Factory for scouted locations, building ScoutLocationData from the ScoutPlayerResponse extension
 * of a server response.
 */
using Sh.Defence;
using Sh.LocationState;
using Sh.ServerInteraction;
using Sh.UnityUI.GuiSystem;
using Sh.Location;

namespace Sh
{
    public class ScoutedLocationFactory : ILocationFactory
    {
        private readonly IMutableScreenManager _screenManager;

        public ScoutedLocationFactory(IMutableScreenManager screenManager)
        {
            _screenManager = screenManager;
        }

        /// <summary>
        /// Virtual so the revenge factory can swap in a revenge state. The data must be
        /// ScoutLocationData, or the as-cast gives null and the access throws.
        /// </summary>
        public virtual ILocationState CreateDefaultState(LocationData data)
        {
            return VisitStateMain.CreateForScout((data as ScoutLocationData).ScoutInfo);
        }

        public BaseLocation CreateLocation(CustomizeCastleManager customizeCastle)
        {
            return new ScoutedLocation(_screenManager, customizeCastle);
        }

        public LocationData CreateLocationData(BaseResponse locationResponse)
        {
            var response = locationResponse.GetExtension<ScoutPlayerResponse>(ScoutPlayerResponse.Cmd);
            return new ScoutLocationData(response);
        }
    }
}
