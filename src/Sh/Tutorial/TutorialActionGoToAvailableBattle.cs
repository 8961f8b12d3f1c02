/*
 * Leads the player to a battle on the travel map through three taps, the map button, a zone button
 * and a travel point button, with an arrow on each in turn. The target zone and point are chosen
 * once in the constructor from the session's travel map, using the action's filters for invasions,
 * battle types and excluded point ids. OnInput advances the arrow state, and UpdateTutorialArrow
 * redraws it, also on every battle map screen refresh. A wrong tap, any shown dialog, a state
 * other than the battle map, or an optional timeout that restarts on each redraw fails the action.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.LocationState;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Screens;
using Sh.UnityUI.Tutorial;
using UnityEngine;

namespace Sh.Tutorial
{
    public class TutorialActionGoToAvailableBattle : BaseTutorialAction
    {
        private enum ShowArrowState
        {
            ShowArrowOnMap,
            ShowArrowOnZone,
            ShowArrowOnPoint,
        }

        private readonly TutorialGoToAvailableBattle _data;

        [CanBeNull] private readonly TravelPoint _travelPoint;

        [CanBeNull] private readonly TravelZone _travelZone;

        private bool _isFailed;

        private bool _isComplete;

        private ShowArrowState _showArrowState;

        /// <summary>
        /// Running timeout coroutine, kept so it can be stopped before a new one starts or when the
        /// action stops.
        /// </summary>
        private IEnumerator _failRoutined;

        /// <summary>
        /// Если нет доступного боя, то действие автоматически закроется (будет считаться пройденным).
        /// </summary>
        public TutorialActionGoToAvailableBattle(TutorialAction action)
        {
            _data = action.GetExtension(TutorialGoToAvailableBattle.Ext);
            Main.Instance.Session.TravelMap.GetAvailableTravelPoint(out _travelZone, out _travelPoint, _data.IncludeInvasions, _data.BattleTypesList, _data.ExceptionsPointIdList);
            // Both flags are set when no point is found, so UpdateTutorialArrow returns at once
            // and never reads the null zone or point.
            _isComplete = _travelPoint == null;
            _isFailed = _travelPoint == null;
        }

        /// <summary>
        /// Only one timer runs at a time, because each call stops the previous one, so the timeout
        /// counts from the latest redraw. A missing or non-positive ShowArrowSeconds means no
        /// timeout; a value of 5 fails the action 5 seconds after the last redraw.
        /// </summary>
        private void TryStartFailRoutined()
        {
            StopFailRoutined();
            if (_data.HasShowArrowSeconds && _data.ShowArrowSeconds > 0f)
            {
                _failRoutined = FailAfter(_data.ShowArrowSeconds);
                Main.Instance.StartCoroutine(_failRoutined);
            }
        }

        private void StopFailRoutined()
        {
            if (_failRoutined != null)
            {
                Main.Instance.StopCoroutine(_failRoutined);
            }

            _failRoutined = null;
        }

        /// <summary>
        /// Only sets the failed flag once the wait is over.
        /// </summary>
        private IEnumerator FailAfter(float seconds)
        {
            yield return new WaitForSeconds(seconds);

            _isFailed = true;
        }

        private string GetTravelMapButtonName()
        {
            return "ButtonMap";
        }

        private string GetZoneButtonName()
        {
            // Zone id 3 gives Zone3Button; OnInput compares this against the tapped object's name.
            return $"Zone{_travelZone.ZoneId}Button";
        }

        private string GetPointButtonName()
        {
            return $"TravelPoint{_travelPoint.Id}";
        }

        protected override void OnStart()
        {
            // Starting already on the battle map skips the map button step.
            _showArrowState = Game.Instance.Location.StateManager.GetState() is MainStateBattleMap ? ShowArrowState.ShowArrowOnZone : ShowArrowState.ShowArrowOnMap;

            Game.Instance.Location.StateManager.OnStateChanged += OnStateChanged;
            GetGuiManager().OnHideDialog += OnHideDialog;
            GetGuiManager().OnShowDialog += OnShowDialog;
            BattleMapScreen.OnRefresh += OnBattleMapScreenRefresh;

            UpdateTutorialArrow();
        }

        protected override void OnStop()
        {
            // The state handler is removed only when Game.Instance exists.
            if (Game.Instance != null)
            {
                Game.Instance.Location.StateManager.OnStateChanged -= OnStateChanged;
            }

            GetGuiManager().OnHideDialog -= OnHideDialog;
            GetGuiManager().OnShowDialog -= OnShowDialog;
            BattleMapScreen.OnRefresh -= OnBattleMapScreenRefresh;

            if (_tutorialView != null)
            {
                _tutorialView.HideNpcFromTutorialAction();
                _tutorialView.HideArrow();
            }

            StopFailRoutined();
            DisableInput();
        }

        private void OnShowDialog(BaseDialog dialog)
        {
            _isFailed = true;
        }

        private void OnHideDialog(BaseDialog dialog)
        {
            // Assigns instead of setting, so the flag follows the FailArrowNavigation of the last
            // hidden dialog and can clear an earlier failure.
            _isFailed = dialog.FailArrowNavigation;
        }

        private void UpdateTutorialArrow()
        {
            if (IsComplete() || IsFailed())
            {
                return;
            }

            TryStartFailRoutined();

            // Runs on every redraw, so each step starts from a reset filter before its single
            // button is allowed.
            TutorialViewInputFilter.AllowAllUiElements();
            DisableInput();

            switch (_showArrowState)
            {
                case ShowArrowState.ShowArrowOnMap:
                    AllowUiElements(new List<string> { GetTravelMapButtonName() });
                    ShowArrowOnUiElement(GetTravelMapButtonName(), ArrowOrientation.DOWN, Vector2.zero, _data.ArrowScale);
                    break;
                case ShowArrowState.ShowArrowOnZone:
                    AllowUiElements(new List<string> { GetZoneButtonName() });
                    ShowArrowOnUiElement(GetZoneButtonName(), ArrowOrientation.DOWN, Vector2.zero, _data.ArrowScale);
                    break;
                case ShowArrowState.ShowArrowOnPoint:
                    AllowUiElements(new List<string> { GetPointButtonName() });
                    ShowArrowOnUiElement(GetPointButtonName(), ArrowOrientation.DOWN, Vector2.zero, _data.ArrowScale);
                    break;
                default:
                    Utils.Log.Logger.Error("invalid state!");
                    break;
            }
        }

        public override void OnInput(GameObject ui)
        {
            if (ui == null)
            {
                _isFailed = true;
                return;
            }

            // Each expected tap moves one step forward, and the map button also hides the NPC.
            // Taps are matched by name only, not against the current step.
            if (ui.name == GetTravelMapButtonName())
            {
                _tutorialView.HideNpcFromTutorialAction();
                _showArrowState = ShowArrowState.ShowArrowOnZone;
            }
            else if (ui.name == GetZoneButtonName())
            {
                _showArrowState = ShowArrowState.ShowArrowOnPoint;
            }
            else if (ui.name == GetPointButtonName())
            {
                _isComplete = true;
            }
            else
            {
                _isFailed = true;
            }

            UpdateTutorialArrow();
        }

        private void OnStateChanged(ILocationState currentState)
        {
            // Entering or staying on the battle map is allowed; any other state fails.
            if (currentState is MainStateBattleMap)
            {
                return;
            }

            _isFailed = true;
        }

        /// <summary>
        /// Redrawing here also restarts the timeout.
        /// </summary>
        private void OnBattleMapScreenRefresh()
        {
            UpdateTutorialArrow();
        }

        public override bool IsComplete()
        {
            return _isComplete;
        }

        public override bool IsFailed()
        {
            return _isFailed;
        }
    }
}
