using System;

namespace Sh.UnityUI.GuiSystem
{
    /// <summary>
    /// Dialogs that wait for their turn: each is opened only when no other dialog is open, in the
    /// order they were queued, and handed to the callback once shown.
    /// </summary>
    public interface IDialogsQueue
    {
        void ShowQueuedDialog<T>(Action<BaseDialog> onShown) where T : BaseDialog;
        bool HasQueuedDialogs();
    }
}
