using System.Collections.Generic;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// The player's push notification settings: the server's copy goes to the notifications
    /// manager; a change is sent back.
    /// </summary>
    public static class PushNotificationSettingsCommand
    {
        public static void Process(BaseResponse response)
        {
            PushNotificationSettingsResponse settings = response.GetExtension(PushNotificationSettingsResponse.Cmd);
            PushNotificationsManager.SetNotificationSettings(settings.DisabledTypesList, settings.IosPermissionGranted);
        }

        public static void Send(IList<int> disabledTypes, bool iosPermissionGranted)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<UpdatePushNotificationSettingsRequest>(BaseRequest.Types.Type.UPDATE_PUSH_NOTIFICATION_SETTINGS,
                UpdatePushNotificationSettingsRequest.Cmd, new UpdatePushNotificationSettingsRequest(disabledTypes, iosPermissionGranted)));
        }
    }
}
