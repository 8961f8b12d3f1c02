/*
 * Schedules tutorial steps in a static singly linked queue headed by _root and runs the head's
 * step as a coroutine on Game.Instance. Creating an entity enqueues it, and a main tutorial takes
 * the head. Start launches the routine only when no tutorial, chat, notification or name dialog
 * blocks it and nothing is already scheduling. RoutinedStep then walks each substep: it creates
 * and starts the actions and polls them every frame until they complete or a failure stops the
 * step. Stop, completion cleanup and ClearAll advance or reset the queue, and the static
 * Pause/Resume pair gates starting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Tutorial;
using UnityEngine;

namespace Sh.Tutorial {
    public class ScheduledTutorialEntity {
        public enum EnvironmentType {
            MainTutorial,
            SubTutorial
        }
        
        private readonly TutorialStep _step;
        private readonly EnvironmentSettings _environmentSettings;
        
        /// <summary>
        /// Head of the queue and the only entity allowed to run; shared by all instances.
        /// </summary>
        private static ScheduledTutorialEntity _root;
        /// <summary>
        /// Next entity in the queue; null at the tail.
        /// </summary>
        private ScheduledTutorialEntity _next;
        
        /// <summary>
        /// Actions of the running substep that are still being polled; completed ones are moved out
        /// each frame.
        /// </summary>
        private readonly List<BaseTutorialAction> _currentActions;
        /// <summary>
        /// Scratch list for actions found complete in the current frame; they are stopped and the
        /// list is cleared before the next yield.
        /// </summary>
        private readonly List<BaseTutorialAction> _completedActions;
        
        /// <summary>
        /// Non-null means the head still counts as scheduling, even after its routine has ended.
        /// </summary>
        private TutorialViewController _tutorialView;
        /// <summary>
        /// Cached enumerator, so that starting and StopCoroutine refer to the same routine
        /// instance.
        /// </summary>
        private IEnumerator _routinedProcess;
        
        /// <summary>
        /// Static flag checked by Start; Resume clears it and tries the head again.
        /// </summary>
        private static bool _isPaused;
        
        public ScheduledTutorialEntity(TutorialStep tutorialStep, EnvironmentType environmentType) {
            _step = tutorialStep;
            _environmentSettings = new EnvironmentSettings(environmentType);
            
            _currentActions = new List<BaseTutorialAction>();
            _completedActions = new List<BaseTutorialAction>();
            
            if (_root == null) {
                _root = this;
            } else {
                // A main tutorial takes the head. If the old head is not a main tutorial, the
                // whole old queue is appended after the new head. Otherwise the old main head is
                // dropped and only its followers are appended.
                if (environmentType == EnvironmentType.MainTutorial) {
                    var temp = _root._environmentSettings.EnvironmentType != EnvironmentType.MainTutorial ? _root : _root._next;
                    
                    _root = this;
                    _root.AddScheduledTutorialToList(temp);
                } else {
                    // Sub tutorials are appended at the tail.
                    _root.AddScheduledTutorialToList(this);
                }
            }
        }

        public static void Pause() {
            _isPaused = true;
        }
        
        public static void Resume() {
            _isPaused = false;

            // Start still applies all its own gates, so resuming does not force a run.
            if (_root != null) {
                _root.Start();
            }
        }
        
        public static void ClearAll() {
            _isPaused = false;

            if (_root == null) {
                return;
            }
            
            // Cutting _next discards every queued follower along with the head, because ClearRoot
            // leaves the link alone.
            _root._next = null;
            ClearRoot();
            _root = null;
        }
        
        /// <summary>
        /// Stops the head's actions and coroutine and drops its followers. Unlike ClearAll, it
        /// keeps _root and its tutorial view, so IsSchedulingNow can still report true.
        /// </summary>
        public static void StopCoroutineWorkaround() {
            if (_root == null) {
                return;
            }
            
            _root._completedActions.Clear();

            foreach (var currentAction in _root._currentActions) {
                currentAction.Stop();
            }
            
            _root._currentActions.Clear();

            if (Game.Instance != null && _root._routinedProcess != null) {
                Game.Instance.StopCoroutine(_root._routinedProcess);
                _root._routinedProcess = null;
            }

            _root._next = null;
        }
        
        public static List<BaseTutorialAction> GetCurrentActions() {
            // Returns the head's live list, not a copy; when nothing is queued, a fresh empty list
            // is returned.
            return _root != null ? _root._currentActions : new List<BaseTutorialAction>();
        }
        
        public static EnvironmentSettings GetCurrentEnvironment() {
            return _root == null ? null : _root._environmentSettings;
        }

        public static bool IsSchedulingNow() {
            return _root != null && (_root._routinedProcess != null || _root._tutorialView != null);
        }
        
        /// <summary>
        /// Main tutorials always need anchored UI hidden. Sub tutorials need it only if any action
        /// in any substep shows an NPC.
        /// </summary>
        public static bool IsHideAnchoredUiObjectsNeeded() {
            if (!IsSchedulingNow()) {
                return false;
            }
            
            if (_root._environmentSettings.EnvironmentType == EnvironmentType.MainTutorial) {
                return true;
            } 
            
            foreach (var substep in _root._step.SubstepsList) {
                foreach (var action in substep.ActionsList) {
                    if (action.Type == TutorialAction.Types.Type.TUTORIAL_SHOW_NPC) {
                        return true;
                    }
                }
            }
            
            return false;
        }
        
        public void Start() {
            // The gates read the head's state, so Start can be called on any instance;
            // RoutinedStep then makes this entity the head.
            if (Main.Instance.Session.Tutorial.IsUnderAnyTutorial() || Game.Instance == null || IsSchedulingNow() || _isPaused) {
                return;
            }
            
            // An open chat in a normal location is hidden and this call returns without starting,
            // so a later Start call is needed.
            if (Game.IsOurNormalLocation() && Main.Instance.GuiManager.IsChatShowNow()) {
                Main.Instance.GuiManager.HideChat();
                return;
            }
            
            if (Main.Instance.Session.NotificationMessages.IsShowingNow()) {
                return;
            }

            if (Main.Instance.GuiManager.HasDialog<EnterCharacterNameDialog>()) {
                return;
            }

            Game.Instance.StartCoroutine(CreateRoutinedProcess());
        }

        public void Stop() {
            // Stopping the head clears it and starts the next queued entity. Any other entity is
            // only unlinked, and the running head is left untouched.
            if (ReferenceEquals(this, _root)) {
                ClearRootAndTryStartNext();
            } else if (_root != null) {
                RemoveScheduledTutorialFromList(this);
            }
        }

        public IEnumerator CreateRoutinedProcess() {
            // The RoutinedStep enumerator is created once and then returned again until
            // _routinedProcess is reset.
            return _routinedProcess ?? (_routinedProcess = RoutinedStep());
        }

        /// <summary>
        /// Stops and forgets the head's actions, coroutine and view, but leaves _root and its _next
        /// link for the caller.
        /// </summary>
        private static void ClearRoot() {
            if (_root == null) {
                return;
            }
            
            _root._completedActions.Clear();
            
            foreach (var currentAction in _root._currentActions) {
                currentAction.Stop();
            }
            _root._currentActions.Clear();
            
            if (Game.Instance != null && _root._routinedProcess != null) {
                Game.Instance.StopCoroutine(_root._routinedProcess);
                _root._routinedProcess = null;
            }
            
            if (_root._tutorialView != null) {
                Main.Instance.GuiManager.TutorialGui.StopTutorialView();
                _root._tutorialView = null;
            }
        }

        private static void ClearRootAndTryStartNext() {
            if (_root == null) {
                return;
            }
            
            ClearRoot();
            
            // This reads the link ClearRoot kept, then starts the new head if there is one.
            _root = _root._next;
            if (_root != null) {
                _root.Start();
            }
        }
        
        /// <summary>
        /// Walks from the global head, not from the receiver, to the tail and links the entity
        /// there.
        /// </summary>
        private void AddScheduledTutorialToList(ScheduledTutorialEntity tutorial) {
            var lastNext = _root;
            while (lastNext._next != null) {
                lastNext = lastNext._next;
            }
            lastNext._next = tutorial;
        }
        
        /// <summary>
        /// Unlinks the first follower that matches. The head itself can never match here, which is
        /// why Stop handles it separately.
        /// </summary>
        private void RemoveScheduledTutorialFromList(ScheduledTutorialEntity tutorial) {
            var current = _root;
            while (current._next != null) {
                if (ReferenceEquals(current._next, tutorial)) {
                    current._next = current._next._next;
                    break;
                }
                
                current = current._next;
            }
        }
        
        private IEnumerator RoutinedStep() {
            // The previous head drops its view reference before this entity takes the head, so
            // only one entity owns the view. An existing view is reused before a new one is begun.
            if (_root != null) {
                _root._tutorialView = null;
            }
            
            _root = this;
            _tutorialView = Main.Instance.GuiManager.TutorialGui.GetTutorialView() ?? Main.Instance.GuiManager.TutorialGui.BeginTutorialView();
            
            // Without input blocking, one frame passes before the substeps begin.
            if (!_environmentSettings.IsDisableInputNeeded) {
                yield return null;
            }
            
            foreach (var substep in _step.SubstepsList) {
                // If the view was dropped while running, for example because another routine took
                // the head, the step ends through Stop.
                if (_tutorialView == null) {
                    Stop();
                    yield break;
                }
                
                if (!_environmentSettings.IsDisableInputNeeded) {
                    TutorialViewInputFilter.AllowAllUiElements();
                }

                foreach (var action in substep.ActionsList) {
                    var actor = BaseTutorialAction.Create(action, _tutorialView, _environmentSettings.IsDisableInputNeeded, _environmentSettings.IsShadowNeeded);
                    
                    // Actions already complete at creation are never added or started.
                    if (actor.IsComplete()) {
                        continue;
                    }
                    
                    _currentActions.Add(actor);
                }

                foreach (var action in _currentActions) {
                    action.Start();
                }

                // Elapsed substep time passed to IsExpired; it resets for every substep.
                float currentDuration = 0f;
                while (_currentActions.Any()) {
                    // Only sub tutorials can fail: any failed or expired action, or a chat visible
                    // in a normal location, stops the whole step. Main tutorials keep polling
                    // until every action completes.
                    if (_environmentSettings.CanFailed) {
                        if (_currentActions.Any(element => element.IsFailed() || element.IsExpired(currentDuration)) 
                            || (Game.IsOurNormalLocation() && Main.Instance.GuiManager.IsChatShowNow())) {
                            Stop();
                            yield break;
                        }
                    }
                        
                    // Completed actions are gathered first, removed from the polled list, and then
                    // stopped, so each is stopped once, on the frame it completes.
                    foreach (var action in _currentActions) {
                        if (action.IsComplete()) {
                            _completedActions.Add(action);
                        }
                    }
                    
                    _currentActions.RemoveAll(action => action.IsComplete());

                    foreach (var action in _completedActions) {
                        action.Stop();
                    }
                    
                    _completedActions.Clear();

                    yield return null;
                    // Time is added after the yield, so the first poll of each substep sees a
                    // duration of zero.
                    currentDuration += Time.deltaTime;
                }

                // The NPC is hidden between substeps only while this entity still owns the head
                // and a view.
                if (ReferenceEquals(this, _root) && _tutorialView != null) {
                    _tutorialView.HideNpc();
                }
            }

            // All step substeps are complete, but tutorial may continue playing.
            // Continuation may be considered as 'cleaning after tutorial complete'.
            // It has nothing to do with tutorial logic, so we don't need this routine anymore.
            _routinedProcess = null;

            // Sub tutorials clear themselves and start the next entry. Main tutorials stay as head
            // with their view, so IsSchedulingNow remains true.
            if (ReferenceEquals(this, _root) && _root._environmentSettings.IsClearAfterCompleteNeeded) {
                ClearRootAndTryStartNext();
            }
        }
        
        /// <summary>
        /// Every flag is derived from the type. Main tutorials block input, show a shadow, cannot
        /// fail and stay after completing; sub tutorials do the reverse.
        /// </summary>
        public class EnvironmentSettings {
            public EnvironmentType EnvironmentType { get; private set; }
            public bool CanFailed { get; private set; }
            
            public bool IsDisableInputNeeded { get; private set; }
            public bool IsShadowNeeded { get; private set; }

            public bool IsClearAfterCompleteNeeded { get; private set; }

            public EnvironmentSettings(EnvironmentType type) {
                EnvironmentType = type;
                
                CanFailed = type != EnvironmentType.MainTutorial;
                IsDisableInputNeeded = type == EnvironmentType.MainTutorial;
                IsShadowNeeded = type == EnvironmentType.MainTutorial;
                
                IsClearAfterCompleteNeeded = type != EnvironmentType.MainTutorial;
            }
        }
    }
}
