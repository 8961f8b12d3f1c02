/*
 * Drives the tourney state header: either a finished view with the player's position or an active
 * view with phase label and hint, plus a countdown timer and a background that can blink between
 * default and warning. Each public setter updates this instance, prunes destroyed clones, then
 * repeats the same call on every clone made by CloneView, so copies placed elsewhere mirror it.
 * Only one blink coroutine runs at a time because SetBlinkType stops the previous one. A
 * three-blink MultipleSecondsAuto warning is not cut short by timer ticks; it resets itself to No
 * when done.
 */
using System.Collections;
using System.Collections.Generic;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen.Ui
{
    public class TourneyDialogStatePanel : MonoBehaviour, ITourneyDialogStatePanel
    {
        [SerializeField] private GameObject _finishedState;
        [SerializeField] private GameObject _activeState;
        [SerializeField] private GameObject _defaultBackground;
        [SerializeField] private GameObject _warningBackground;

        // Active state components
        [SerializeField] private Text _activeStateDescription;

        // Finished state components
        [SerializeField] private Text _yourPositionText;

        // Common components
        [SerializeField] private Text _phaseText;
        [SerializeField] private Text _timerText;
        [SerializeField] private Image _timerImage;

        // Info button
        [SerializeField] private GameObject _infoButton;

        /// <summary>
        /// Panels created by CloneView; every public setter forwards its arguments to them.
        /// </summary>
        private readonly List<TourneyDialogStatePanel> _clones = new List<TourneyDialogStatePanel>();
        /// <summary>
        /// Kept so a running blink can be stopped before another starts.
        /// </summary>
        private IEnumerator _blinkCoroutine;
        /// <summary>
        /// Remembered so SetSecondsToPhaseEnd can tell that the automatic warning is still running.
        /// </summary>
        private BlinkType _currentBlinkType = BlinkType.No;

        public void SetFinished(int playerPosition)
        {
            // A destroyed Unity object compares equal to null, so calls arriving after destruction
            // return here.
            if (IsDead())
                return;

            _finishedState.SetActive(true);
            _activeState.SetActive(false);

            _yourPositionText.text = Localization.Get("LID.TourneyScreen.YourPosition$1", playerPosition);
            SetBlinkType(BlinkType.No);

            RemoveDeadClones();

            foreach (var tourneyDialogStatePanel in _clones)
            {
                tourneyDialogStatePanel.SetFinished(playerPosition);
            }
        }

        public void SetActiveState(
            int currentPhase,
            int phasesCount,
            bool playerAttackedInThisPhase)
        {
            if (IsDead())
                return;

            _finishedState.SetActive(false);
            _activeState.SetActive(true);

            // Not attacked yet gives ChooseNextOpponent; attacked with phases left gives
            // WaitForNextPhase; attacked in the last phase gives WaitForTourneyEnd, e.g. phase 3
            // of 3 after attacking.
            _activeStateDescription.text = Localization.Get(
                playerAttackedInThisPhase
                    ? currentPhase < phasesCount
                        ? "LID.TourneyScreen.WaitForNextPhase"
                        : "LID.TourneyScreen.WaitForTourneyEnd"
                    : "LID.TourneyScreen.ChooseNextOpponent");

            _phaseText.text = Localization.Get(
                "LID.TourneyScreen.PhaseLabel$1$2",
                currentPhase,
                phasesCount);

            SetBlinkType(BlinkType.No);
            
            RemoveDeadClones();

            foreach (var tourneyDialogStatePanel in _clones)
            {
                tourneyDialogStatePanel.SetActiveState(
                    currentPhase,
                    phasesCount,
                    playerAttackedInThisPhase);
            }
        }

        public void SetSecondsToPhaseEnd(int value, bool warning)
        {
            if (IsDead())
                return;

            // Zero or negative seconds show the localized wait text instead of a timer.
            _timerText.text = value <= 0
                ? Localization.Get("LID.TourneyScreen.Wait")
                : DateUtils.FormatTimer(value);

            // While the automatic warning runs, the warning flag is ignored; once it resets to No,
            // the next tick applies OneSecond or No again. Each warning tick restarts a single
            // half-second blink.
            if (_currentBlinkType != BlinkType.MultipleSecondsAuto)
            {
                SetBlinkType(warning ? BlinkType.OneSecond : BlinkType.No);
            }

            RemoveDeadClones();

            foreach (var tourneyDialogStatePanel in _clones)
            {
                tourneyDialogStatePanel.SetSecondsToPhaseEnd(
                    value,
                    warning);
            }
        }

        public void ShowWarningOnCannotAttackInThisPhase()
        {
            if (IsDead())
                return;
            
            SetBlinkType(BlinkType.MultipleSecondsAuto);

            RemoveDeadClones();

            foreach (var tourneyDialogStatePanel in _clones)
            {
                tourneyDialogStatePanel.ShowWarningOnCannotAttackInThisPhase();
            }
        }

        /// <summary>
        /// The clone is parented under the given transform and registered so it receives later
        /// updates; its RectTransform is returned for the caller to place.
        /// </summary>
        public RectTransform CloneView(Transform parentTransform)
        {
            var clone = Instantiate(this, parentTransform);
            _clones.Add(clone);
            return clone.GetComponent<RectTransform>();
        }

        private bool IsDead()
        {
            return this == null || gameObject == null;
        }
      
        private void RemoveDeadClones()
        {
            _clones.RemoveAll(panel => panel == null || panel.IsDead());
        }

        private void SetBlinkType(BlinkType value)
        {
            // Coroutines cannot run on an inactive object, so in that case only the type is
            // recorded as No and nothing is started.
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                _currentBlinkType = BlinkType.No;
                return;
            }
            
            _currentBlinkType = value;

            if (_blinkCoroutine != null)
            {
                StopCoroutine(_blinkCoroutine);
                _blinkCoroutine = null;
            }

            switch (_currentBlinkType)
            {
                // No puts the default background back.
                case BlinkType.No:
                    SetWarningEnabled(false);
                    break;
                case BlinkType.OneSecond:
                    _blinkCoroutine = BlinkMultipleSecondsCoroutine(1, false);
                    StartCoroutine(_blinkCoroutine);
                    break;
                case BlinkType.MultipleSecondsAuto:
                    _blinkCoroutine = BlinkMultipleSecondsCoroutine(3, true);
                    StartCoroutine(_blinkCoroutine);
                    break;
                    default:
                        Logger.Error($"{nameof(TourneyDialogStatePanel)}.{nameof(SetBlinkType)} wrong value {value}");
                        break;
            }
        }

        private IEnumerator BlinkMultipleSecondsCoroutine(int count, bool resetAtEnd)
        {
            // With count 3: on 0.5s, off 0.5s, on 0.5s, off 0.5s, on 0.5s, off, about 2.5s in all;
            // the gap after the last blink is skipped.
            for (var i = 0; i < count; i++)
            {
                SetWarningEnabled(true);
                // Realtime waits are not affected by Time.timeScale.
                yield return new WaitForSecondsRealtime(0.5f);
                SetWarningEnabled(false);

                if (i != count - 1)
                    yield return new WaitForSecondsRealtime(0.5f);
            }

            // Clearing the auto type lets timer ticks drive the background again.
            if (resetAtEnd)
            {
                SetBlinkType(BlinkType.No);
            }
        }

        private void SetWarningEnabled(bool blinkWithWarning)
        {
            _defaultBackground.SetActive(!blinkWithWarning);
            _warningBackground.SetActive(blinkWithWarning);
        }

        public void OnInfoClick()
        {
            // The tooltip is attached to the enclosing GuiBase and placed at the info button's
            // world position.
            var toolTip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltipWithHeaderLeftAligned>(
                GetComponentInParent<GuiBase>(),
                _infoButton.GetComponent<RectTransform>().position);
            toolTip.Init(
                Localization.Get("LID.TourneyScreen.Tooltip.Caption"),
                Localization.Get("LID.TourneyScreen.Tooltip.Text"));
        }

        private enum BlinkType
        {
            No = 0,
            OneSecond = 1,
            MultipleSecondsAuto = 2,
        }
    }
}
