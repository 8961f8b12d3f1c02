using Sh.UnityUI;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// A planned server stop: its time goes to the session, and the warning dialog counts down to
    /// it.
    /// </summary>
    public static class ServerPlannedStopCommand
    {
        public static void Process(BaseResponse response)
        {
            Main.Instance.Session.ServerStop.SetPlannedStopTime(response.GetExtension(ServerPlannedStopResponse.Cmd).StopTime);
            Main.Instance.GuiManager.ShowDialog<ServerPlannedStopDialog>();
        }
    }
}
