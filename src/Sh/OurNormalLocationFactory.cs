/*
 * Factory for the player's own location: it creates the location object, picks its default state
 * and turns a server response into location data.
 */
using Sh.LocationState;
using Sh.ServerInteraction;
using Sh.UnityUI.GuiSystem;
using Sh.Location;

namespace Sh
{
    public class OurNormalLocationFactory : ILocationFactory
    {
        private readonly IMutableScreenManager _screenManager;

        public OurNormalLocationFactory(IMutableScreenManager screenManager)
        {
            _screenManager = screenManager;
        }

        public ILocationState CreateDefaultState(LocationData data)
        {
            // Ignores the data and returns the shared default main state.
            return MainStateDefault.Instance;
        }

        public BaseLocation CreateLocation(CustomizeCastleManager customizeCastle)
        {
            return new OurNormalLocation(_screenManager, customizeCastle);
        }

        public LocationData CreateLocationData(BaseResponse locationResponse)
        {
            var extension = locationResponse.GetExtension<LocationResponse>(LocationResponse.Cmd);
            // Processing the offers is a side effect that runs on every call, before the data is
            // built.
            Main.Instance.Session.Offers.ProcessAllLocationOffers(extension.OffersList);
            return new OurNormalLocationData(extension.Location, extension.Character, null, 
                extension.CustomizeCastleState, extension.PlayerExtendedInfo, extension.AdsEnabledTrainRoomIdsList);
        }
    }

}
