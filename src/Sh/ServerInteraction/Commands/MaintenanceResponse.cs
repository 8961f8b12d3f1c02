namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The server stops for maintenance: the game stops and says so.
    /// </summary>
    public static class MaintenanceResponse
    {
        public static void Process(BaseResponse response)
        {
            Main.Instance.SceneController.ShowMaintenance();
        }
    }
}
