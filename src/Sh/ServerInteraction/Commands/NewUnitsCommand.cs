/*
 * Adds each unit entry from the server's response to the current location's units, then recounts
 * them once.
 */
namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// Units the server adds to the location join its units.
    /// </summary>
    public static class NewUnitsCommand
    {
        public static void Process(BaseResponse response)
        {
            NewUnitsResponse newUnits = response.GetExtension(NewUnitsResponse.Cmd);
            // Without a location the response is dropped; its units are not kept for later.
            if (!Game.LocationExists())
            {
                return;
            }

            foreach (UnitEntry entry in newUnits.UnitsList)
            {
                Game.Instance.Location.Units.AddUnitFromEntry(entry);
            }
            Game.Instance.Location.UnitsCounter.RecountUnits();
        }
    }
}
