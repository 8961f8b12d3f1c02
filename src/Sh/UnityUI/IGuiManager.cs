/*
 * Single GUI entry point that joins dialogs, screen messages, tooltips and chat with the dialog
 * queue, tutorial, blur, disconnect, style and background parts.
 */
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens;

namespace Sh.UnityUI
{
    public interface IGuiManager : IDialogsManager, IScreenMessagesManager, ITooltipsManager, IChatManager
    {
        IDialogsQueue DialogsQueue { get; }
        ITutorialGuiManager TutorialGui { get; }
        IBlurredBackgroundDisplay BlurredBackground { get; }
        IDisconnectDisplay DisconnectDisplay { get; }
        IStyleController Styles { get; }
        IDialogBackground DialogBackground { get; }
        void CloseAndUnloadAll();
        /// <summary>
        /// T must derive from BaseDialog.
        /// </summary>
        bool HasDialog<T>() where T : BaseDialog;

        LoadingScreen ShowLoadingScreen();
    }
}
