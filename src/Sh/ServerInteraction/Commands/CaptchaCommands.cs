using System;
using System.Collections.Generic;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// The captcha that the server asks of a player it suspects: its state and penalty go to the
    /// session's captcha controller, the requests send the player's answer or skip the captcha.
    /// </summary>
    public static class CaptchaCommands
    {
        public static void ProcessReceivingDebuffState(BaseResponse baseResponse)
        {
            Main.Instance.Session.Captcha.Init(baseResponse.GetExtension(CaptchaDebuffStateResponse.Cmd));
        }

        public static void ProcessValidationCaptcha(BaseResponse baseResponse)
        {
            Main.Instance.Session.Captcha.Init(baseResponse.GetExtension(CaptchaDebuffStateResponse.Cmd));
        }

        public static void CheckCaptcha(List<int> slotIds, Action<BaseResponse> onResponse)
        {
            var request = new ExtendedGameRequest<ValidateCaptchaRequest>(BaseRequest.Types.Type.VALIDATE_CAPTCHA,
                ValidateCaptchaRequest.Cmd, new ValidateCaptchaRequest(slotIds));
            request.SetAnyResponseCompleteDelegate(onResponse, error => Utils.Log.Logger.Warning("CaptchaCommands.CheckCaptcha: " + error));
            ServerConnector.Instance.Send(request);
        }

        public static void SkipCaptcha()
        {
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.CLOSE_CAPTCHA_WINDOW));
        }
    }
}
