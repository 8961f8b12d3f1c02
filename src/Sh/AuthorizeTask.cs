using System;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;

namespace Sh
{
    /// <summary>
    /// Loading step that authorizes this device with the server; AuthorizeCommand opens the
    /// session, then the step is done.
    /// </summary>
    public class AuthorizeTask : LoadingBaseTask
    {
        private const string DeviceIdKey = "AuthorizationTask.DeviceId";

        private static bool _forcedAuthorization;

        /// <summary>
        /// The next authorization drops the session this client holds, so the server opens a new
        /// one (after an account switch or a refund, before the reload).
        /// </summary>
        public static void SetForcedAuthorizationNextTime()
        {
            _forcedAuthorization = true;
        }

        protected override void Perform()
        {
            if (_forcedAuthorization)
            {
                _forcedAuthorization = false;
                ServerConnector.Instance.SetSessionId(null);
            }
            ExtendedGameRequest<AuthorizeRequest> request = AuthorizeCommand.CreateRequest(GetDeviceId());
            request.SetAnyResponseCompleteDelegate(response =>
            {
                if (response.Type == BaseResponse.Types.Type.AUTHORIZE)
                {
                    Finished();
                }
            }, null);
            ServerConnector.Instance.Send(request);
        }

        /// <summary>
        /// The id this device keeps for all its runs; made on the first.
        /// </summary>
        private static string GetDeviceId()
        {
            string deviceId = SharedData.Common.LoadString(DeviceIdKey, string.Empty);
            if (string.IsNullOrEmpty(deviceId))
            {
                deviceId = Guid.NewGuid().ToString("N");
                SharedData.Common.SaveString(DeviceIdKey, deviceId);
                SharedData.Save();
            }

            return deviceId;
        }
    }
}
