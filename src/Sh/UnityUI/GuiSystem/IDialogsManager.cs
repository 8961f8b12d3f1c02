using System;

namespace Sh.UnityUI.GuiSystem
{
    /// <summary>
    /// Opens dialogs by type (the prefab comes from the GuiFactory) and keeps the open ones, the
    /// last one on top.
    /// </summary>
    public interface IDialogsManager
    {
        event Action<BaseDialog> OnShowDialog;
        event Action<BaseDialog> OnHideDialog;

        T ShowDialog<T>() where T : BaseDialog;
        /// <summary>
        /// Runs the action on each open dialog of type T that is not closing; false if there is
        /// none.
        /// </summary>
        bool TryPerformActionOnActiveDialog<T>(Action<T> action) where T : BaseDialog;
        void CloseActiveDialogs();
        bool HasActiveDialogs();
        void HandleBackAsExitGame();
    }
}
