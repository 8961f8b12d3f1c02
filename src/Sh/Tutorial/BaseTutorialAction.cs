using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Tutorial;
using UnityEngine;

namespace Sh.Tutorial
{
    /// <summary>
    /// One action of a tutorial substep, made from its settings by Create. It is started and
    /// stopped by the scheduled tutorial, which polls IsComplete, IsFailed and IsExpired each
    /// frame; it draws on the tutorial view and limits the input while it runs.
    /// </summary>
    public abstract class BaseTutorialAction
    {
        protected TutorialViewController _tutorialView;
        private bool _isDisableInputNeeded;
        private bool _isShadowNeeded;

        public TutorialAction.Types.Type Type { get; private set; }

        public static BaseTutorialAction Create(TutorialAction action, TutorialViewController view, bool isDisableInputNeeded, bool isShadowNeeded)
        {
            BaseTutorialAction result = CreateConcrete(action);
            result._tutorialView = view;
            result._isDisableInputNeeded = isDisableInputNeeded;
            result._isShadowNeeded = isShadowNeeded;
            result.Type = action.Type;
            return result;
        }

        /// <summary>
        /// The action's kind is told by the extension it carries; a kind this client has no
        /// action for completes at once.
        /// </summary>
        private static BaseTutorialAction CreateConcrete(TutorialAction action)
        {
            if (action.GetExtension(TutorialForceUpgrade.Ext) != null)
            {
                return new TutorialActionForceUpgrade(action, true);
            }
            if (action.GetExtension(TutorialGoToAvailableBattle.Ext) != null)
            {
                return new TutorialActionGoToAvailableBattle(action);
            }
            if (action.GetExtension(TutorialGoToPve.Ext) != null)
            {
                return new TutorialActionGoToPvE(action);
            }
            if (action.GetExtension(TutorialOpenUnitInfo.Ext) != null)
            {
                return new TutorialActionOpenUnitInfo(action);
            }
            if (action.GetExtension(TutorialScrollToUiElement.Ext) != null)
            {
                return new TutorialActionScrollToUiElement(action);
            }
            return new TutorialActionNotImplemented();
        }

        public void Start()
        {
            if (_tutorialView != null)
            {
                _tutorialView.SetShadow(_isShadowNeeded);
            }
            OnStart();
        }

        public void Stop()
        {
            OnStop();
        }

        protected abstract void OnStart();

        protected abstract void OnStop();

        public abstract bool IsComplete();

        public virtual bool IsFailed()
        {
            return false;
        }

        public virtual bool IsExpired(float duration)
        {
            return false;
        }

        /// <summary>
        /// A tap on the UI element ui while the action runs.
        /// </summary>
        public virtual void OnInput(GameObject ui)
        {
        }

        /// <summary>
        /// A request that waits for the tutorial is about to be sent.
        /// </summary>
        public virtual void OnPrepareTutorialDependedGameRequest(GameRequest request)
        {
        }

        protected IGuiManager GetGuiManager()
        {
            return Main.Instance.GuiManager;
        }

        /// <summary>
        /// Blocks all UI input, for main tutorials only; the action then allows what it points at.
        /// </summary>
        protected void DisableInput()
        {
            if (_isDisableInputNeeded)
            {
                TutorialViewInputFilter.DenyAllUiElements();
            }
        }

        protected void AllowUiElements(List<string> names)
        {
            if (_isDisableInputNeeded)
            {
                TutorialViewInputFilter.AllowUiElements(names);
            }
        }

        /// <summary>
        /// Lets the named location objects take input; without append, only them.
        /// </summary>
        protected void AllowLocationElements(List<string> names, bool append)
        {
            TutorialViewInputFilter.AllowLocationElements(names, append);
        }

        protected void ShowArrowOnUiElement(string name, ArrowOrientation orientation = ArrowOrientation.DOWN, Vector2 offset = default(Vector2), float scale = 1.0f)
        {
            _tutorialView.ShowArrowOnUiElement(name, orientation, offset, scale);
        }

        protected void ShowArrowOnLocationElement(string name, ArrowOrientation orientation)
        {
            _tutorialView.ShowArrowOnLocationElement(name, orientation);
        }
    }
}
