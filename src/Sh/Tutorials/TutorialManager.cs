using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Tutorial;
using Sh.UnityUI;
using Sh.Units;
using Unit = Sh.Units.Unit;

namespace Sh.Tutorials
{
    /// <summary>
    /// The session's tutorials. The main tutorial is the one the server reports in progress (its
    /// tutorial id and current step); it runs as the root ScheduledTutorialEntity and holds the
    /// player's UI while it lasts. Side tutorials (navigation arrows, quest steps) are queued behind
    /// it as sub-tutorials.
    /// </summary>
    public class TutorialManager
    {
        public event Action OnStartOrContinueTutorial;
        public event Action OnEndTutorial;

        public Sh.Tutorial.Assistant.TutorialAssistants Assistants { get; } = new Sh.Tutorial.Assistant.TutorialAssistants();

        private int _mainTutorialId = -1;
        private ScheduledTutorialEntity _mainTutorial;

        /// <summary>
        /// Set when the running main tutorial was stopped from outside (location destroyed, an
        /// important dialog); the server's next state starts it again.
        /// </summary>
        public bool IsInvalidate { get; private set; }

        /// <summary>
        /// -1 asks for any main tutorial, another value for that tutorial id.
        /// </summary>
        public bool IsUnderMainTutorial(int tutorialId = -1)
        {
            return _mainTutorialId != -1 && (tutorialId == -1 || tutorialId == _mainTutorialId);
        }

        public bool IsUnderAnyTutorial()
        {
            return IsUnderMainTutorial();
        }

        public bool IsSubtutorialSchedulingNow()
        {
            var environment = ScheduledTutorialEntity.GetCurrentEnvironment();
            return ScheduledTutorialEntity.IsSchedulingNow() && environment != null
                   && environment.EnvironmentType == ScheduledTutorialEntity.EnvironmentType.SubTutorial;
        }

        /// <summary>
        /// The main screen shows its buttons only while no main tutorial holds the UI.
        /// </summary>
        public bool IsButtonActive(ButtonType buttonType)
        {
            return !IsUnderMainTutorial();
        }

        /// <summary>
        /// While the main tutorial runs the player's units stay where its steps put them.
        /// </summary>
        public bool CanDropUnitInRoom(Unit unit, RoomBase room)
        {
            return !IsUnderMainTutorial();
        }

        public ScheduledTutorialEntity ScheduleSubtutorial(TutorialStep step)
        {
            var entity = new ScheduledTutorialEntity(step, ScheduledTutorialEntity.EnvironmentType.SubTutorial);
            entity.Start();
            return entity;
        }

        public ScheduledTutorialEntity ScheduleSubtutorial(IList<TutorialActionsContainer> substeps)
        {
            return ScheduleSubtutorial(new TutorialStep(1, TutorialShowUiState.TUTORIAL_UI_ALL, substeps, null));
        }

        /// <summary>
        /// The server's tutorial state: the first tutorial whose current step is in the settings
        /// runs (or goes on) as the main tutorial; none in progress ends it.
        /// </summary>
        public void ProcessState(TutorialStateResponse response)
        {
            foreach (var state in response.StatesList)
            {
                var tutorial = DataHelper.Tutorials.GetTutorial(state.TutorialId);
                var step = tutorial == null ? null : tutorial.StepsList.FirstOrDefault(s => s.Id == state.CurrentStepId);
                if (step == null)
                {
                    continue;
                }
                if (_mainTutorial != null)
                {
                    _mainTutorial.Stop();
                }
                _mainTutorialId = state.TutorialId;
                IsInvalidate = false;
                // The entity's own Start waits while a main tutorial runs, so the main one is run
                // here directly; queued side tutorials start after it.
                _mainTutorial = new ScheduledTutorialEntity(step, ScheduledTutorialEntity.EnvironmentType.MainTutorial);
                if (Game.Instance != null)
                {
                    Game.Instance.StartCoroutine(_mainTutorial.CreateRoutinedProcess());
                }
                if (OnStartOrContinueTutorial != null)
                {
                    OnStartOrContinueTutorial();
                }
                return;
            }
            EndMainTutorial();
        }

        /// <summary>
        /// Stops the running tutorials; the main one is marked invalid unless it ended.
        /// </summary>
        public void TryStopTutorial(StopTutorialReason reason)
        {
            if (!IsUnderMainTutorial() && !ScheduledTutorialEntity.IsSchedulingNow())
            {
                return;
            }
            IsInvalidate = reason != StopTutorialReason.EndTutorial && IsUnderMainTutorial();
            bool wasUnder = IsUnderMainTutorial();
            _mainTutorial = null;
            _mainTutorialId = -1;
            ScheduledTutorialEntity.ClearAll();
            NotifyEnd(wasUnder);
        }

        /// <summary>
        /// The main tutorial is over: the side tutorials queued behind it may start.
        /// </summary>
        private void EndMainTutorial()
        {
            bool wasUnder = IsUnderMainTutorial();
            var mainTutorial = _mainTutorial;
            _mainTutorial = null;
            _mainTutorialId = -1;
            if (mainTutorial != null)
            {
                mainTutorial.Stop();
            }
            NotifyEnd(wasUnder);
        }

        private void NotifyEnd(bool wasUnder)
        {
            if (wasUnder && OnEndTutorial != null)
            {
                OnEndTutorial();
            }
        }
    }
}
