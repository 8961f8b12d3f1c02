using Sh.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// What the server says of this client's version: where its resources are, the dynamic
    /// settings, whether a newer version is in the store and whether this one is still supported.
    /// </summary>
    public static class ClientVersionCommand
    {
        private static bool _shouldReload = true;

        public static bool IsUpdateInStoreAvailable { get; private set; }

        /// <summary>
        /// The version info is asked for again, e.g. after the server url changed.
        /// </summary>
        public static void SetShouldReload()
        {
            _shouldReload = true;
        }

        public static void Process(BaseResponse response)
        {
            ClientVersionInfoResponse versionResponse = response.GetExtension(ClientVersionInfoResponse.Cmd);
            ClientVersionInfo info = versionResponse.Info;
            _shouldReload = false;
            IsUpdateInStoreAvailable = info.UpdateAvailable;
            Logger.LogFormat("ClientVersionCommand: update available {0}, unsupported {1}", info.UpdateAvailable, info.Unsupported);

            if (!string.IsNullOrEmpty(info.ResourcesUrl))
            {
                GameSettings.GameUrls.SetResourcesUrl(info.ResourcesUrl);
            }

            if (!string.IsNullOrEmpty(info.DynamicSettings))
            {
                GameSettings.LoadDynamicSettings(info.DynamicSettings);
            }

            if (info.Unsupported)
            {
                GuiFactory.ShowWrongClientVersion();
            }
            else if (versionResponse.ReloadImmediately)
            {
                Main.Instance.SceneController.Reload(ReloadReason.FromError);
            }
        }
    }
}
