using Sh.UnityUI.Screens;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    /// <summary>
    /// Last loading step of the start: the main screen of the player's location takes the place of
    /// the loading screen and the game is ready.
    /// </summary>
    public class ShowMainScreenTask : LoadingBaseTask
    {
        protected override void Perform()
        {
            MainScreen mainScreen = Main.Instance.ScreenManager.ShowScreen<MainScreen>();
            Logger.Log("ShowMainScreenTask: main screen shown: " + mainScreen.name);
            Main.Instance.SceneController.CompleteGameInit();
            Finished();
        }
    }
}
