/*
 * A confirmation dialog with two optional callbacks set by Init. Cancel hides the dialog before
 * calling the cancel callback; OK calls the close callback first and then hides. Either callback
 * may be null and is then skipped.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    public class AddSpellsToSlotDialog : BaseDialog
    {
        private Action _cancelCallback;
        private Action _closeDialogCallback;
        private Action _restoreDialogCallback;

        public void Init(Action cancelCallback, Action closeDialogcallback)
        {
            _cancelCallback = cancelCallback;
            _closeDialogCallback = closeDialogcallback;
        }

        public void OnCancelClick()
        {
            // Hidden first, so the cancel callback runs after the dialog is already hidden.
            Hide(false);

            if (_cancelCallback != null)
            {
                _cancelCallback();
            }
        }

        public void OnOkClick()
        {
            if (_closeDialogCallback != null)
            {
                _closeDialogCallback();
            }

            Hide(true);
        }
    }
}
