namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The location's random events: their state starts them, an update changes their rooms.
    /// </summary>
    public static class RandomEventsCommand
    {
        public static void ProcessRandomEvent(BaseResponse response)
        {
            if (Game.LocationExists())
            {
                Game.Instance.Location.RandomEventsManager.StartEvents(response.GetExtension(RandomEventResponse.Cmd));
            }
        }

        public static void ProcessRandomEventUpdate(BaseResponse response)
        {
            if (Game.LocationExists())
            {
                Game.Instance.Location.RandomEventsManager.UpdateEvents(response.GetExtension(RandomEventUpdateResponse.Cmd));
            }
        }
    }
}
