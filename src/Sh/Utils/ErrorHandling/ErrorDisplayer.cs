using Sh.ErrorHandling;
using Sh.UI;
using Sh.UnityUI;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Utils.ErrorHandling
{
    /// <summary>
    /// Shows the player the errors the game cannot go on from: a window with what went wrong and
    /// the error's id; its button reloads the game, or lets the player go on where that is
    /// allowed. One window at a time.
    /// </summary>
    public class ErrorDisplayer
    {
        private SimpleDialog _dialog;

        /// <summary>
        /// Exceptions, critical errors among them, are shown; other messages are not.
        /// </summary>
        public void ProcessMessage(LogMessage message, ErrorHandlerState state)
        {
            if (message.GetLogType() != LogType.Exception)
            {
                return;
            }

            ErrorType errorType = message.GetErrorType();
            string description = Localization.Get(errorType.GetDescriptionForUserLID()) + " (" + state.GenerateErrorId(errorType) + ")";
            ShowCustom(Localization.Get("LID.Errors.Game"), description, false);
        }

        public void ShowCustom(string title, string description, bool allowContinue)
        {
            Logger.Warning("ErrorDisplayer: " + title + ": " + description);
            if (Main.Instance == null || _dialog != null && _dialog.isActiveAndEnabled)
            {
                return;
            }

            _dialog = GuiFactory.ShowMessage(title, description, Localization.Get(allowContinue ? "LID.Ok" : "LID.Common.Reload"), () =>
            {
                if (!allowContinue)
                {
                    Main.Instance.SceneController.Reload(ReloadReason.FromError);
                }
            });
        }
    }
}
