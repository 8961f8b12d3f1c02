/*
 * Holds dialog requests in first-in, first-out order and opens the oldest one only when the
 * dialogs manager reports no active dialog. An attempt runs after every enqueue and on every hide
 * event from the manager, so requests wait until the screen is free of dialogs.
 */
using System;
using System.Collections.Generic;

namespace Sh.UnityUI.GuiSystem
{
    public class DialogsQueue : IDialogsQueue
    {
        private readonly IDialogsManager _dialogsManager;
        /// <summary>
        /// Each entry pairs a deferred ShowDialog&lt;T&gt; call with the caller's callback, so no
        /// dialog is created until its entry reaches the front.
        /// </summary>
        private readonly Queue<KeyValuePair<Func<BaseDialog>, Action<BaseDialog>>> _queue =
            new Queue<KeyValuePair<Func<BaseDialog>, Action<BaseDialog>>>();

        public DialogsQueue(IDialogsManager dialogsManager)
        {
            _dialogsManager = dialogsManager;
            // Each closed dialog gives the next queued one its turn.
            _dialogsManager.OnHideDialog += dialog => TryShowNext();
        }

        public void ShowQueuedDialog<T>(Action<BaseDialog> onShown) where T : BaseDialog
        {
            _queue.Enqueue(new KeyValuePair<Func<BaseDialog>, Action<BaseDialog>>(() => _dialogsManager.ShowDialog<T>(), onShown));
            TryShowNext();
        }

        public bool HasQueuedDialogs()
        {
            return _queue.Count > 0;
        }

        private void TryShowNext()
        {
            // Only one entry is opened per attempt; the rest wait for the next hide event.
            if (_queue.Count == 0 || _dialogsManager.HasActiveDialogs())
            {
                return;
            }

            var entry = _queue.Dequeue();
            BaseDialog dialog = entry.Key();
            // The callback is optional; with null the dialog still opens.
            if (entry.Value != null)
            {
                entry.Value(dialog);
            }
        }
    }
}
