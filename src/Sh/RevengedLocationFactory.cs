/*
 * Works like the scouted factory, but starts in a revenge visit state.
 */
using Sh.Defence;
using Sh.LocationState;
using Sh.UnityUI.GuiSystem;
using Sh.Location;

namespace Sh
{
    public class RevengedLocationFactory : ScoutedLocationFactory
    {
        public RevengedLocationFactory(IMutableScreenManager screenManager) : base(screenManager)
        {
        }

        public override ILocationState CreateDefaultState(LocationData data)
        {
            // The data must be ScoutLocationData, or the as-cast yields null and the access
            // throws.
            return VisitStateMain.CreateForRevenge((data as ScoutLocationData).ScoutInfo);
        }
    }

}
