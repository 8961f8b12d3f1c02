/*
 * Downloads the settings package over HTTP with the configured attempt count and timeout type,
 * logs its size, passes the bytes to DataHelper.LoadSettings and only then finishes the step; a
 * failure becomes a critical error instead.
 */
using Sh.ServerInteraction;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    /// <summary>
    /// Loading step that downloads the game's settings package from the server and hands it to
    /// DataHelper.
    /// </summary>
    public class LoadSettingsTask : LoadingBaseTask
    {
        private const string SettingsPath = "/settings";

        protected override void Perform()
        {
            // TrimEnd drops any trailing slashes from the server url, so a url ending in '/' still
            // gives '.../settings' rather than '...//settings'.
            HttpCommand command = new HttpCommand(GameSettings.GameUrls.ServerUrl.TrimEnd('/') + SettingsPath, OnLoaded, SetProgress, OnFail,
                GameSettings.HttpAttemptsCount, HttpCommandTimeoutType.NotCompletedInLongTime);
            command.SetAcceptGzippedResponses(GameSettings.AcceptGzippedResponses);
            command.Start();
        }

        private void OnLoaded(byte[] data)
        {
            Logger.Log("LoadSettingsTask: settings loaded, " + data.Length + " bytes");
            DataHelper.LoadSettings(data);
            Finished();
        }

        private static void OnFail(string error)
        {
            ErrorHandler.CriticalError(ErrorType.ServerConnectorNetworkError, "LoadSettingsTask: " + error);
        }
    }
}
