namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The super events' state: the main screen shows its line once the throne room is at the
    /// settings' level.
    /// </summary>
    public static class SuperEventsCommand
    {
        public static void Process(BaseResponse response)
        {
            SuperEventResponse state = response.GetExtension(SuperEventResponse.Cmd);
            if (state.SuperEvent == null || !Game.LocationExists()
                || Game.Instance.Location.Rooms.GetThroneRoomGrade() < DataHelper.GlobalSettings.MinThroneLevelForShowSuperEvents)
            {
                return;
            }

            Game.Instance.GetMainScreen().SetSuperEvent(Localization.Get("LID.SuperEvents.Line"));
        }
    }
}
