using Sh.Utils.Log;

namespace Sh.UnityUI.GuiSystem
{
    /// <summary>
    /// Log of GUI events, written only when GameSettings.EnableGuiLogger is on.
    /// </summary>
    public class GuiLogger
    {
        public static readonly GuiLogger Instance = new GuiLogger();

        public void HideDialogWithAnimationBegin(BaseDialog dialog)
        {
            if (GameSettings.EnableGuiLogger)
            {
                Logger.Log("GuiLogger.HideDialogWithAnimationBegin " + dialog.GetType().Name);
            }
        }
    }
}
