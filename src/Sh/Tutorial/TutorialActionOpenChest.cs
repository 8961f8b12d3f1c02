/*
 * Walks the player through opening a chest: the storage button, the chest in the storage dialog,
 * the open button in the chest info dialog, then the open chest dialog until its continue button.
 * Dialog show and hide events from the GUI manager move the arrow state forward or back. The open
 * chest dialog's own events switch between no arrow and the continue arrow. Hiding that dialog
 * completes the action, and the action is complete from the start when the storage holds no
 * chests.
 */
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Tutorial;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using UnityEngine;

namespace Sh.Tutorial
{
    public class TutorialActionOpenChest : BaseTutorialAction
    {
        private enum ShowArrowState
        {
            ShowArrowOnStorageButton,
            ShowArrowOnChest,
            ShowArrowOnOpenChestButton,
            DontShowArrow,
            ShowArrowOnContinueButton,
        }

        /// <summary>
        /// Starts as ShowArrowOnStorageButton, the enum's first member.
        /// </summary>
        private ShowArrowState _showArrowState;

        private bool _wasClickOnContinueButton;

        /// <summary>
        /// Read once in the constructor, so chests added later do not change it.
        /// </summary>
        private readonly bool _chestExists;

        private OpenChestDialog _openChestDialog;

        public TutorialActionOpenChest(TutorialAction action)
        {
            _chestExists = Game.Instance.Location.Storage.Chests.Any();
        }

        private string GetStorageButtonName()
        {
            return "ButtonStorage";
        }

        private string GetChestButtonName()
        {
            return "InventoryItem_Chest";
        }

        private string GetOpenChestButtonName()
        {
            return "OpenChestButton";
        }

        private string GetContinueButtonName()
        {
            return "ContinueButton";
        }

        private string GetSpeedUpButtonName()
        {
            return "OpenChestDialogContent";
        }

        private void UpdateTutorialArrow()
        {
            if (IsComplete())
            {
                return;
            }

            // Every UI element is denied first, so only the elements allowed by the current case
            // accept input.
            TutorialViewInputFilter.DenyAllUiElements();

            switch (_showArrowState)
            {
                case ShowArrowState.ShowArrowOnStorageButton:
                    AllowUiElements(new List<string> { GetStorageButtonName() });
                    ShowArrowOnUiElement(GetStorageButtonName());
                    break;
                case ShowArrowState.ShowArrowOnChest:
                    AllowUiElements(new List<string> { GetChestButtonName() });
                    ShowArrowOnUiElement(GetChestButtonName());
                    break;
                case ShowArrowState.ShowArrowOnOpenChestButton:
                    AllowUiElements(new List<string> { GetOpenChestButtonName() });
                    ShowArrowOnUiElement(GetOpenChestButtonName());
                    break;
                case ShowArrowState.DontShowArrow:
                    // Only the dialog content stays clickable, and the arrow is hidden.
                    AllowUiElements(new List<string> {GetSpeedUpButtonName()});
                    _tutorialView.HideArrow();
                    break;
                case ShowArrowState.ShowArrowOnContinueButton:
                    // The content stays clickable alongside the continue button.
                    AllowUiElements(new List<string> { GetSpeedUpButtonName(), GetContinueButtonName() });
                    ShowArrowOnUiElement(GetContinueButtonName());
                    break;
                default:
                    Utils.Log.Logger.Error("invalid state!");
                    break;
            }
        }

        private void OnShowDialog(BaseDialog dialog)
        {
            // The open chest dialog is kept so OnStop can hide it, and its events drive the
            // remaining steps.
            var openChestDialog = dialog as OpenChestDialog;
            if (openChestDialog != null)
            {
                _showArrowState = ShowArrowState.DontShowArrow;
                _openChestDialog = openChestDialog;
                _openChestDialog.OnContinueButtonEnabled += OnContinueButtonEnabled;
                _openChestDialog.OnSlotAdded += OnSlotAdded;
                _tutorialView.HideAll();
            }

            // Storage and info dialogs move the arrow only outside the no-arrow step; opening
            // storage, for example, moves the arrow to the chest.
            if (_showArrowState != ShowArrowState.DontShowArrow)
            {
                if (dialog is StorageDialog)
                {
                    _showArrowState = ShowArrowState.ShowArrowOnChest;
                }
                else if (dialog is ChestContentInfoDialog)
                {
                    _showArrowState = ShowArrowState.ShowArrowOnOpenChestButton;
                }
            }

            _tutorialView.HideNpcFromTutorialAction();
            UpdateTutorialArrow();
        }

        /// <summary>
        /// Closing the open chest dialog counts as the continue tap and completes the action;
        /// closing the storage or info dialog steps the arrow back by one.
        /// </summary>
        private void OnHideDialog(BaseDialog dialog)
        {
            if (dialog is OpenChestDialog)
            {
                _wasClickOnContinueButton = true;
            }

            if (_showArrowState != ShowArrowState.DontShowArrow)
            {
                if (dialog is StorageDialog)
                {
                    _showArrowState = ShowArrowState.ShowArrowOnStorageButton;
                }
                else if (dialog is ChestContentInfoDialog)
                {
                    _showArrowState = ShowArrowState.ShowArrowOnChest;
                }
            }

            UpdateTutorialArrow();
        }

        /// <summary>
        /// A newly added slot hides the continue arrow again until the dialog reports the button
        /// enabled.
        /// </summary>
        private void OnSlotAdded()
        {
            _showArrowState = ShowArrowState.DontShowArrow;
            UpdateTutorialArrow();
        }

        private void OnContinueButtonEnabled()
        {
            _showArrowState = ShowArrowState.ShowArrowOnContinueButton;
            UpdateTutorialArrow();
        }

        protected override void OnStart()
        {
            GetGuiManager().OnShowDialog += OnShowDialog;
            GetGuiManager().OnHideDialog += OnHideDialog;

            UpdateTutorialArrow();
        }

        protected override void OnStop()
        {
            GetGuiManager().OnShowDialog -= OnShowDialog;
            GetGuiManager().OnHideDialog -= OnHideDialog;

            if (_openChestDialog != null)
            {
                _openChestDialog.Hide();
            }

            DisableInput();
        }

        /// <summary>
        /// Sending the open chest request hides the arrow, leaving only the dialog content
        /// clickable.
        /// </summary>
        public override void OnPrepareTutorialDependedGameRequest(GameRequest request)
        {
            if (request.GetRequestType() == BaseRequest.Types.Type.OPEN_CHEST)
            {
                _showArrowState = ShowArrowState.DontShowArrow;
                UpdateTutorialArrow();
            }
        }

        public override bool IsComplete()
        {
            return !_chestExists || _wasClickOnContinueButton;
        }
    }
}
