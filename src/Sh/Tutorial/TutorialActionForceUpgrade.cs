/*
 * Guides the player to raise one room, found by the id in the action's data, to a target grade. It
 * moves a tutorial arrow between the room, the main UI upgrade or repair button, the upgrade
 * dialog's button and the force build button. Dialog show and hide events from the GUI manager,
 * location state changes and room construction completion each rewrite the arrow state and then
 * redraw it through UpdateTutorialArrow. With the WithoutForce flag set, a normal upgrade is the
 * goal; otherwise construction must be finished with force build. OnStart subscribes to the
 * events, and OnStop removes them and returns the location to its default state.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using UnityEngine;
using Sh.UnityUI;
using Sh.UI;
using Sh.Rooms;
using Sh.LocationState;
using Sh.ServerInteraction;

namespace Sh.Tutorial
{
    public class TutorialActionForceUpgrade : BaseTutorialAction
    {
        /// <summary>
        /// Which element the arrow points at; the field starts as DontShowArrow, the first member,
        /// until OnStart picks a real step.
        /// </summary>
        private enum ShowArrowState
        {
            DontShowArrow,
            ShowArrowOnRoom,
            ShowArrowOnUpgradeButtonMainUi,
            ShowArrowOnUpgradeFromDialog,
            ShowArrowOnForceUpgrade,
        }

        private readonly TutorialForceUpgrade _forceUpgrade;

        /// <summary>
        /// Null when no room has the configured id; CheckComplete then never reports completion.
        /// </summary>
        private readonly RoomBase _room;

        private ShowArrowState _showArrowState;

        private bool _isComplete;

        private bool _isFailed;

        /// <summary>
        /// Set while the room upgrade dialog is open; together with DontShowArrow it makes
        /// OnStateChanged ignore state changes.
        /// </summary>
        private bool _isUpgradeDialogShown;

        /// <summary>
        /// With checkComplete true the grade is tested at once, so a room that already meets the
        /// target can make the action report complete before OnStart runs.
        /// </summary>
        public TutorialActionForceUpgrade(TutorialAction action, bool checkComplete)
        {
            _forceUpgrade = action.GetExtension(TutorialForceUpgrade.Ext);
            _room = Game.Instance.Location.Rooms.GetRoomById(_forceUpgrade.RoomId);
            if (checkComplete)
            {
                CheckComplete();
            }
        }

        /// <summary>
        /// Once the action is complete the result is kept and never re-evaluated.
        /// </summary>
        private void CheckComplete()
        {
            if (_isComplete)
            {
                return;
            }

            // In WithoutForce mode a room still under construction counts when its grade is at
            // least one below the target and the target is above 1: target 3 with grade 2 under
            // construction completes, while a finished room needs grade 3. In force mode only a
            // finished room at or above the target counts, so that same building room does not.
            if (_forceUpgrade.HasWithoutForce && _forceUpgrade.WithoutForce)
            {
                _isComplete = _room != null && (_room.IsUnderConstruction() && _room.Room.Grade >= _forceUpgrade.Grade - 1 && _forceUpgrade.Grade > 1 || !_room.IsUnderConstruction() && _room.Room.Grade >= _forceUpgrade.Grade);
            }
            else
            {
                _isComplete = _room != null && !_room.IsUnderConstruction() && _room.Room.Grade >= _forceUpgrade.Grade;
            }
        }

        /// <summary>
        /// True only when the location is in the selected-room state and the selected room's id
        /// matches the target room.
        /// </summary>
        private bool IsRoomSelected()
        {
            MainStateSelectedRoom selectedRoomState = Game.Instance.Location.StateManager.GetState() as MainStateSelectedRoom;
            return selectedRoomState != null && selectedRoomState.GetSelectedRoom().Id == _room.Id;
        }

        private bool IsRoomUnderConstruction()
        {
            return _room.IsUnderConstruction();
        }

        /// <summary>
        /// Hiding happens before the completion check, so DontShowArrow always removes the arrow,
        /// while any other state leaves the current arrow in place once the action is complete.
        /// </summary>
        private void UpdateTutorialArrow()
        {
            if (_showArrowState == ShowArrowState.DontShowArrow)
            {
                _tutorialView.HideArrow();
                return;
            }

            if (IsComplete())
            {
                return;
            }

            // Clears the previous step's input before the case below allows only the element for
            // the current step.
            DisableInput();

            switch (_showArrowState)
            {
                case ShowArrowState.ShowArrowOnRoom:
                    if (_room != null)
                    {
                        AllowLocationElements(new List<string> { _room.gameObject.name }, false);
                        ShowArrowOnLocationElement(_room.gameObject.name, ArrowOrientation.DOWN);
                        // The camera moves to the room only when none of the currently scheduled
                        // actions is a camera tween action.
                        if (ScheduledTutorialEntity.GetCurrentActions().All(element => element.Type != TutorialAction.Types.Type.TUTORIAL_CAMERA_TWEEN_TO))
                        {
                            Game.Instance.CameraNavigator.TweenTo(_room.GetCenter(), 4);
                        }
                    }
                    break;
                case ShowArrowState.ShowArrowOnUpgradeButtonMainUi:
                    // A broken room shows the Repair button instead of the upgrade button; OnInput
                    // accepts both names.
                    string buttonName = _room.IsBroken() ? "Repair" : "RoomUpgrade";
                    AllowUiElements(new List<string> { buttonName });
                    ShowArrowOnUiElement(buttonName, ArrowOrientation.DOWN);
                    break;
                case ShowArrowState.ShowArrowOnUpgradeFromDialog:
                    AllowUiElements(new List<string> { "UpgradeButton" });
                    ShowArrowOnUiElement("UpgradeButton");
                    break;
                case ShowArrowState.ShowArrowOnForceUpgrade:
                    // The free variant of the force build button is targeted when DataHelper
                    // reports that force building this room costs nothing.
                    var name = DataHelper.IsForceBuildForFree(_room) ? "ForceBuildFree" : "ForceBuild";
                    AllowUiElements(new List<string> { name });
                    ShowArrowOnUiElement(name);
                    break;
                default:
                    Utils.Log.Logger.Error("invalid state!");
                    break;
            }
        }

        /// <summary>
        /// Opening the room upgrade dialog moves the arrow onto its upgrade button and hides the
        /// NPC; any other dialog fails the action.
        /// </summary>
        private void OnShowDialog(BaseDialog dialog)
        {
            if (dialog is BaseUpgradeRoomDialog)
            {
                _isUpgradeDialogShown = true;
                _showArrowState = ShowArrowState.ShowArrowOnUpgradeFromDialog;
                _tutorialView.HideNpcFromTutorialAction();
            }
            else
            {
                _isFailed = true;
            }

            UpdateTutorialArrow();
        }

        /// <summary>
        /// Closing the upgrade dialog or the buy-for-resource dialog sends the player back one
        /// step; closing any other dialog fails the action.
        /// </summary>
        private void OnHideDialog(BaseDialog dialog)
        {
            if (dialog is BaseUpgradeRoomDialog || dialog is BuyForResourceDialog)
            {
                _isUpgradeDialogShown = false;
                if (_forceUpgrade.HasWithoutForce && _forceUpgrade.WithoutForce)
                {
                    // A room under construction sends the arrow to the room in WithoutForce mode
                    // and to the force build button otherwise; a finished room gets the main UI
                    // upgrade button in both modes.
                    _showArrowState = IsRoomUnderConstruction() ? ShowArrowState.ShowArrowOnRoom : ShowArrowState.ShowArrowOnUpgradeButtonMainUi;
                }
                else
                {
                    _showArrowState = IsRoomUnderConstruction() ? ShowArrowState.ShowArrowOnForceUpgrade : ShowArrowState.ShowArrowOnUpgradeButtonMainUi;
                }
            }
            else
            {
                _isFailed = true;
            }

            UpdateTutorialArrow();
        }

        /// <summary>
        /// Recomputes the step on every location state change, then re-checks completion and
        /// redraws the arrow.
        /// </summary>
        private void OnStateChanged(ILocationState currentState)
        {
            if (_isUpgradeDialogShown && _showArrowState == ShowArrowState.DontShowArrow)
            {
                return;
            }

            MainStateSelectedRoom selectedRoomState = currentState as MainStateSelectedRoom;
            // With no room selected, going back to the default state is allowed and points the
            // arrow at the room again; any other state fails.
            if (selectedRoomState == null)
            {
                _showArrowState = ShowArrowState.ShowArrowOnRoom;
                if (!(currentState is MainStateDefault))
                {
                    _isFailed = true;
                }
            }
            else if (selectedRoomState.GetSelectedRoom().Id != _room.Id)
            {
                // Selecting a different room fails the action.
                _showArrowState = ShowArrowState.ShowArrowOnRoom;
                _isFailed = true;
            }
            else
            {
                // Same mapping as in OnHideDialog.
                if (_forceUpgrade.HasWithoutForce && _forceUpgrade.WithoutForce)
                {
                    _showArrowState = IsRoomUnderConstruction() ? ShowArrowState.ShowArrowOnRoom : ShowArrowState.ShowArrowOnUpgradeButtonMainUi;
                }
                else
                {
                    _showArrowState = IsRoomUnderConstruction() ? ShowArrowState.ShowArrowOnForceUpgrade : ShowArrowState.ShowArrowOnUpgradeButtonMainUi;
                }

                _tutorialView.HideNpcFromTutorialAction();
            }

            CheckComplete();
            UpdateTutorialArrow();
        }

        /// <summary>
        /// Finished construction on another room is ignored; for the target room it may make the
        /// grade check pass.
        /// </summary>
        private void OnRoomConstructionComplete(RoomBase room)
        {
            if (room == null || room.Id != _room.Id)
            {
                return;
            }

            CheckComplete();
            UpdateTutorialArrow();
        }

        /// <summary>
        /// Only taps on the upgrade, force build, free force build or repair buttons are allowed.
        /// Any other tap fails the action.
        /// </summary>
        public override void OnInput(GameObject ui)
        {
            // A null tap counts as a wrong tap.
            if (ui == null || (ui.name != "RoomUpgrade" && ui.name != "UpgradeButton" && ui.name != "ForceBuild" && ui.name != "ForceBuildFree" && ui.name != "Repair"))
            {
                _isFailed = true;
            }
        }

        /// <summary>
        /// Picks the first step: arrow on the room when it isn't selected, on the upgrade button
        /// when it is selected and finished, on the force build button when it is selected and
        /// under construction with WithoutForce off, and back on the room otherwise.
        /// </summary>
        protected override void OnStart()
        {
            if (!IsRoomSelected())
            {
                _showArrowState = ShowArrowState.ShowArrowOnRoom;
            }
            else if (!IsRoomUnderConstruction())
            {
                _showArrowState = ShowArrowState.ShowArrowOnUpgradeButtonMainUi;
            }
            else if (!_forceUpgrade.WithoutForce)
            {
                _showArrowState = ShowArrowState.ShowArrowOnForceUpgrade;
            }
            else
            {
                _showArrowState = ShowArrowState.ShowArrowOnRoom;
            }

            UpdateTutorialArrow();

            GetGuiManager().OnShowDialog += OnShowDialog;
            GetGuiManager().OnHideDialog += OnHideDialog;

            Game.Instance.Location.StateManager.OnStateChanged += OnStateChanged;
            Game.Instance.Location.Rooms.OnRoomConstructionComplete += OnRoomConstructionComplete;
        }

        protected override void OnStop()
        {
            GetGuiManager().OnShowDialog -= OnShowDialog;
            GetGuiManager().OnHideDialog -= OnHideDialog;

            Game.Instance.Location.StateManager.OnStateChanged -= OnStateChanged;
            Game.Instance.Location.Rooms.OnRoomConstructionComplete -= OnRoomConstructionComplete;

            if (_tutorialView != null)
            {
                _tutorialView.HideArrow();
            }

            DisableInput();

            // The location returns to the default state only while a tutorial is still running,
            // the state is not already default and the tutorial has not been invalidated.
            if (Main.Instance.Session.Tutorial.IsUnderAnyTutorial() && Game.Instance.Location.StateManager.GetState() != MainStateDefault.Instance &&
                !Main.Instance.Session.Tutorial.IsInvalidate)
            {
                Game.Instance.Location.StateManager.SetState(MainStateDefault.Instance);
            }
        }

        /// <summary>
        /// Marks completion from the outgoing request itself rather than from the room's grade: an
        /// upgrade request for the target room counts in WithoutForce mode, and a force build
        /// request for it counts otherwise.
        /// </summary>
        public override void OnPrepareTutorialDependedGameRequest(GameRequest request)
        {
            switch (request.GetRequestType())
            {
                case BaseRequest.Types.Type.UPGRADE_ROOM:
                    var upgradeRoomRequest = request as TutorialDependedGameRequest<ProcessRoomRequest>;
                    ProcessRoomRequest processRoom = upgradeRoomRequest.GetRequestData().GetExtension(ProcessRoomRequest.Cmd);
                    if (_forceUpgrade.HasWithoutForce && _forceUpgrade.WithoutForce && processRoom.RoomId == _room.Id)
                    {
                        _isComplete = true;
                        // Flushing is enabled only when the session reports no tutorial in
                        // progress.
                        request.SetFlushing(!Main.Instance.Session.Tutorial.IsUnderAnyTutorial());
                        _tutorialView.HideNpcFromTutorialAction();
                    }
                    break;
                case BaseRequest.Types.Type.FORCE_BUILD:
                    var forceBuildRequest = request as TutorialDependedGameRequest<ForceEntryRequest>;
                    ForceEntryRequest forceEntry = forceBuildRequest.GetRequestData().GetExtension(ForceEntryRequest.Cmd);
                    if (!_forceUpgrade.HasWithoutForce || !_forceUpgrade.WithoutForce)
                    {
                        if (forceEntry.EntryId == _room.Id)
                        {
                            _isComplete = true;
                            request.SetFlushing(!Main.Instance.Session.Tutorial.IsUnderAnyTutorial());
                            _tutorialView.HideNpcFromTutorialAction();
                        }
                    }
                    break;
            }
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
