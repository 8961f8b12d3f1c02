/*
 * As a loading task, replaces the game with the loading scene and a maintenance dialog and pauses
 * all activity. It also flags both the client version and the URL manifest for reloading before
 * reporting completion through Finished.
 */
using Sh.Settings;
using Sh.UnityUI.Maintenance;
using Sh.Utils;

namespace Sh
{
    public class ShowMaintenanceDialogTask : LoadingBaseTask
    {
        public ShowMaintenanceDialogTask() {}

        protected override void Perform()
        {
            Main.Instance.SceneController.ShowLoadingScene();
            Main.Instance.SceneController.HideLoadingProgress();

            Main.Instance.GuiManager.ShowDialog<MaintenanceDialog>();
            Main.Instance.PauseAllActivity();

            ServerInteraction.ClientVersionCommand.SetShouldReload();
            GameSettings.GameUrls.ForceShouldReloadManifest();

            Finished();
        }
    }
}
