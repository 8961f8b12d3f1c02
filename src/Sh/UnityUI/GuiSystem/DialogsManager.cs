/*
 * Open dialogs are kept in a list in opening order, the last one being the top. ShowDialog takes a
 * pooled holder (moved to last sibling, so it draws above the others), creates the dialog in it,
 * lists it and moves the background before init and the show event. RemoveDialog undoes this: it
 * destroys the dialog, returns its holder to the pool, moves the background and raises the hide
 * event. A dialog that is hiding (IsHideNow) stays listed until removed, but queries, back
 * handling and background placement skip it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Sh.UnityUI.GuiSystem
{
    /// <summary>
    /// Opens dialogs from their prefabs, each in its own holder above the previous one, and removes
    /// them when they hide. The dialog background is kept right under the top dialog.
    /// </summary>
    public class DialogsManager : IDialogsManager
    {
        private readonly DialogManagerSetup _setup;
        private readonly List<BaseDialog> _dialogs = new List<BaseDialog>();

        public event Action<BaseDialog> OnShowDialog;
        public event Action<BaseDialog> OnHideDialog;

        public DialogsManager(DialogManagerSetup setup)
        {
            _setup = setup;
        }

        public T ShowDialog<T>() where T : BaseDialog
        {
            Transform holder = _setup.guiHoldersPool.Get();
            T dialog = Main.Instance.GuiFactory.CreateGuiInParent<T>(holder);
            _dialogs.Add(dialog);
            // The new dialog is now the top non-hiding one, so the background goes right under it.
            RefreshBackground();
            dialog.BaseInit(this);

            if (OnShowDialog != null)
            {
                OnShowDialog(dialog);
            }
            return dialog;
        }

        /// <summary>
        /// Called by the dialog itself at the end of its Hide.
        /// </summary>
        public void RemoveDialog(BaseDialog dialog)
        {
            // A dialog that is not listed, for example one already removed, is ignored, so its
            // holder is never released twice.
            if (!_dialogs.Remove(dialog))
            {
                return;
            }

            // The holder is read before the destroy so it can still go back to the pool.
            Transform holder = dialog.transform.parent;
            Object.Destroy(dialog.gameObject);
            _setup.guiHoldersPool.Release(holder);
            RefreshBackground();

            if (OnHideDialog != null)
            {
                OnHideDialog(dialog);
            }
        }

        public bool HasDialog<T>() where T : BaseDialog
        {
            return _dialogs.Any(dialog => dialog is T && !dialog.IsHideNow);
        }

        public bool HasActiveDialogs()
        {
            return _dialogs.Any(dialog => !dialog.IsHideNow);
        }

        public bool TryPerformActionOnActiveDialog<T>(Action<T> action) where T : BaseDialog
        {
            // The list is copied first because an action that hides or opens a dialog changes
            // _dialogs while it is walked.
            List<T> dialogs = _dialogs.OfType<T>().Where(dialog => !dialog.IsHideNow).ToList();
            foreach (T dialog in dialogs)
            {
                action(dialog);
            }
            return dialogs.Count > 0;
        }

        public void CloseActiveDialogs()
        {
            // The top dialog closes first, and the copy keeps the loop valid while each Hide ends
            // in RemoveDialog.
            foreach (BaseDialog dialog in _dialogs.Where(dialog => !dialog.IsHideNow).Reverse().ToList())
            {
                dialog.Hide(true);
            }
        }

        /// <summary>
        /// Back goes to the top dialog; false when there is none to take it.
        /// </summary>
        public bool HandleBack()
        {
            BaseDialog top = _dialogs.LastOrDefault(dialog => !dialog.IsHideNow);
            if (top == null)
            {
                return false;
            }

            // A dialog that forbids back still takes the press: true is returned, so it goes no
            // further.
            if (!top.IsHandleBackForbidden())
            {
                top.HandleBack();
            }
            return true;
        }

        public void HandleBackAsExitGame()
        {
            Application.Quit();
        }

        private void RefreshBackground()
        {
            BaseDialog top = _dialogs.LastOrDefault(dialog => !dialog.IsHideNow);
            _setup.dialogBackground.Place(top);
        }
    }
}
