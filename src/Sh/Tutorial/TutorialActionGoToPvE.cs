/*
 * Lets the player tap only the attack button. The action counts as complete once the session's PvE
 * progress marks the configured travel point as passed. Any other tap, a null tap or any location
 * state change fails it.
 */
using System.Collections.Generic;
using Sh.Settings;
using UnityEngine;

namespace Sh.Tutorial
{
    public class TutorialActionGoToPvE : BaseTutorialAction
    {
        private readonly TutorialGoToPve _data;

        private bool _isFailed;

        public TutorialActionGoToPvE(TutorialAction action)
        {
            _data = action.GetExtension(TutorialGoToPve.Ext);
        }

        private string GetAttackButtonName()
        {
            return "AttackButton";
        }

        protected override void OnStart()
        {
            Game.Instance.Location.StateManager.OnStateChanged += OnStateChanged;

            AllowUiElements(new List<string> { GetAttackButtonName() });
        }

        protected override void OnStop()
        {
            Game.Instance.Location.StateManager.OnStateChanged -= OnStateChanged;

            if (_tutorialView != null)
            {
                _tutorialView.HideNpcFromTutorialAction();
            }

            DisableInput();
        }

        public override void OnInput(GameObject ui)
        {
            if (ui == null || ui.name != GetAttackButtonName())
            {
                _isFailed = true;
            }
            else
            {
                _tutorialView.HideNpcFromTutorialAction();
            }
        }

        private void OnStateChanged(ILocationState currentState)
        {
            _isFailed = true;
        }

        /// <summary>
        /// Completion is read live from session progress, not from a stored flag, so it can become
        /// true without any tap handled here.
        /// </summary>
        public override bool IsComplete()
        {
            return Main.Instance.Session.TravelMap.PvE.IsTravelPointPassed(_data.TravelPointId);
        }

        public override bool IsFailed()
        {
            return _isFailed;
        }
    }
}
