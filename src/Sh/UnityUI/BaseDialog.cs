/*
 * Base behaviour for dialogs run by a DialogsManager. BaseInit stores the manager and plays the
 * show animation. Hide needs that manager: it asks the manager to remove the dialog, either after
 * the hide animation or at once, and then runs and clears the callbacks queued by
 * AddCloseCallback. The many virtual predicates return fixed defaults, which subclasses override
 * to describe their background, blur, safe areas, tutorial rules and back-button handling.
 */
using System;
using System.Collections;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh.UnityUI
{
    public class BaseDialog : GuiBase
    {
        /// <summary>
        /// Multicast delegate. AddCloseCallback appends to it, Hide invokes it once and then clears
        /// it, and MoveCloseCallbacks hands it to the caller.
        /// </summary>
        private Action _closeCallbacks;
        private DialogsManager _manager;
        [SerializeField] 
        protected GuiAnimation guiAnimation;
        public virtual Color BackgroundColor => Palette.Dialog.Background;
        public bool IsHideNow { get; private set; }
        /// <summary>
        /// Set by MarkDestroyOnReload. While it is true, Hide never plays the hide animation.
        /// </summary>
        private bool _willBeDestroyedOnReload;
        public virtual bool AllowedInTutor => false;
        public virtual bool StopsTutor => false;
        public virtual bool FailArrowNavigation => true;

        /// <summary>
        /// By default a modal dialog refuses back handling, and a non-modal one accepts it.
        /// </summary>
        public virtual bool IsHandleBackForbidden()
        {
            return IsModal();
        }

        public virtual void BaseInit(DialogsManager manager)
        {
            _manager = manager;
            Show();
        }

        protected virtual void Show()
        {
            // Falls back to a GuiAnimation on the same GameObject when none is assigned in the
            // inspector. If neither exists, the dialog appears with no animation.
            if (guiAnimation == null)
            {
                guiAnimation = GetComponent<GuiAnimation>();
            }

            if (guiAnimation != null)
            {
                guiAnimation.AnimateShow(null);
            }
        }

        public virtual void Hide(bool immediate = false)
        {
            if (Main.Instance.IsApplicationQuiting)
            {
                Utils.Log.Logger.WarningFormat("BaseDialog.Hide: application is quitting for {0}", GetType());
                return;
            }

            // Without a manager, for example when Hide is called before BaseInit, the hide is
            // retried one frame later as an immediate hide.
            if (_manager == null)
            {
                Utils.Log.Logger.WarningFormat("BaseDialog.Hide: no guiManager for {0} (maybe called Hide in Awake)", GetType());
                StartCoroutine(HideAfterOneFrame());
                return;
            }

            IsHideNow = true;

            var gameObjectIsNotActive = gameObject == null || !gameObject.activeInHierarchy;
            // An inactive dialog is always hidden immediately, so its removal never waits on an
            // animation.
            immediate |= gameObjectIsNotActive;

            if (guiAnimation != null && !immediate && !_willBeDestroyedOnReload)
            {
                GuiLogger.Instance.HideDialogWithAnimationBegin(this);
                // On the animated path the manager removes the dialog only when the animation's
                // completion callback fires.
                guiAnimation.AnimateHide(() => { _manager.RemoveDialog(this); });
            }
            else
            {
                _manager.RemoveDialog(this);
            }

            // Callbacks run right away, before an animated hide has finished. Clearing them means
            // a second Hide does not run them again.
            if (_closeCallbacks != null)
            {
                _closeCallbacks();
            }
            _closeCallbacks = null;
        }

        private IEnumerator HideAfterOneFrame()
        {
            yield return null;
            // Unity's overloaded null check catches a dialog destroyed during the frame. The retry
            // happens only if the dialog is still alive and a manager has arrived.
            if (this != null && gameObject != null && _manager != null)
            {
                Hide(true);
            }
        }

        /// <summary>
        /// After this call Hide no longer invokes the returned callbacks, so the caller owns
        /// running them.
        /// </summary>
        public Action MoveCloseCallbacks()
        {
            var result = _closeCallbacks;
            _closeCallbacks = null;
            return result;
        }

        public virtual void HandleBack()
        {
            Hide();
        }

        public void AddCloseCallback(Action value)
        {
            _closeCallbacks += value;
        }

        public virtual bool ShouldCloseChat()
        {
            return false;
        }

        public virtual bool ShouldHidePreviousGui()
        {
            return false;
        }

        public virtual bool IsModal()
        {
            return false;
        }

        public bool AnimInProgress()
        {
            return guiAnimation != null && guiAnimation.AnimInProgress();
        }

        public void MarkDestroyOnReload()
        {
            // Deactivating the object also makes a later Hide take the immediate branch.
            gameObject.SetActive(false);
            _willBeDestroyedOnReload = true;
        }

        public virtual bool ShouldHaveHorizontalScreenSafeFields()
        {
            return true;
        }

        public virtual bool ShouldHaveVerticalScreenSafeFields()
        {
            return true;
        }

        public virtual bool ShouldBeClosedByClickOutside()
        {
            return true;
        }

        public virtual bool ShouldHideBlurredBackgroundImmediately()
        {
            return false;
        }

        public virtual Vector3 CorrectTooltipPosition(Vector3 position)
        {
            return position;
        }

        public virtual Vector3? CameraPosition()
        {
            return null;
        }

        public virtual bool HasBackground()
        {
            return true;
        }

        public virtual bool ForcedBlur()
        {
            return false;
        }

        public virtual bool ForcedBlurNoCanvas()
        {
            return false;
        }

        public virtual bool IgnoreTutorialRule()
        {
            return false;
        }

        public virtual bool NoBlurOverDialog()
        {
            return false;
        }
    }
}
