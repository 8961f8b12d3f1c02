namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// An attack the server refused: the loading ends and the reason is shown; a captcha reason
    /// is also handed to the captcha controller.
    /// </summary>
    public static class PvpCommands
    {
        public static void ProcessAttackPlayerFail(BaseResponse response)
        {
            AttackFailResponse fail = response.GetExtension(AttackFailResponse.Cmd);
            if (fail.Reason == EAttackFailReason.CAPTCHA)
            {
                Main.Instance.Session.Captcha.SetAttackFailReason();
            }

            Main.Instance.SceneController.HideLoadingProgress();
            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.AttackFail." + fail.Reason));
        }
    }
}
