/*
 * Drives the description dialog and the profile preview for one received present, linked to
 * neighbouring presenters so the same view can page through the list. Opening the dialog
 * subscribes to the controller's change event, and the view's OnDestroyed handler unsubscribes.
 * Any change event closes the dialog once this present has expired. Preparing the description
 * reads the not-viewed state for the "new" panel and then marks the present viewed.
 */
using System;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Checkers;
using Sh.ServerInteraction;

namespace Sh {
    public class PresentPresenter : StoredPresentPresenter, IPresentPresenter {
        private readonly IProfilePresentsData _profilePresentData;
        /// <summary>
        /// Set by SetNeighbors; a null value hides that paging button and makes its handler do
        /// nothing.
        /// </summary>
        private IPresentPresenter _previous;
        private IPresentPresenter _next;
        
        private IPresentDescriptionView _descriptionView;
        public PresentPresenter(IPresentData data, IProfilePresentsData profilePresentData) : base(data) {
            _profilePresentData = profilePresentData;
        }

        public void SetNeighbors(IPresentPresenter previous, IPresentPresenter next) {
            _previous = previous;
            _next = next;
        }

        public IPresentData GetData() {
            return Data;
        }

        /// <summary>
        /// A missing sender or a negative character id marks a fake sender, whose name is treated
        /// as a localization key.
        /// </summary>
        public bool IsSenderFake() {
            return Data.GetSender() == null || Data.GetSender().Character.Id < 0;
        }

        public string GetLocalizedSenderName() {
            if (Data.GetSender() == null) {
                return string.Empty;
            }

            return !IsSenderFake()
                ? Data.GetSender().Character.Name
                : Localization.Get(Data.GetSender().Character.Name);
        }

        /// <summary>
        /// Paging calls the neighbour's method on the same view, which then owns the view and
        /// registers its own OnDestroyed handler.
        /// </summary>
        public void PrepareDescriptionView(IPresentDescriptionView view) {
            _descriptionView = view;
            view.SetName(Localization.Get(Data.GetNameLid()));
            view.SetDescription(Data.GetDescription());
            view.SetIcon(Data.GetIconName());
            view.SetSenderName(GetLocalizedSenderName(), IsVisibleSenderName());
            view.SetLifeTime(Data.GetLifeTimeSeconds(), Data.GetSendTime());

            if (IsVisibleSenderName()) {
                view.SetPrepareSenderTooltipHandler(HandleOpenSenderInfo);
            } else {
                view.SetPrepareSenderTooltipHandler(null);
            }
            view.SetPreviousPresentVisible(_previous != null);
            view.SetPreviousPresentHandler(() => HandlePreviousPresent(view));
            view.SetNextPresentVisible(_next != null);
            view.SetNextPresentHandler(() => HandleNextPresent(view));

            var presentCtrl = Main.Instance.Session.Presents;
            // The not-viewed state is read here, before TryMarkAsViewed at the end, so the panel
            // shows the state from before this viewing.
            view.SetNewPanelVisible(presentCtrl.IsNotViewedPresent(_profilePresentData.GetRecipient().Character.Id, Data));
            view.SetCanRemove(_profilePresentData.IsRemovePresentButtonVisible());
            view.SetRemoveClickHandler(HandleRemovePresent);
            view.OnDestroyed += OnDescriptionViewDestroy;
            
            presentCtrl.TryMarkAsViewed(Data);
        }
        
        public void PrepareProfilePreview(IPresentProfilePreview preview) {
            preview.SetIcon(Data.GetIconName());
            var presentCtrl = Main.Instance.Session.Presents;
            preview.SetGlowVisible(presentCtrl.IsNotViewedPresent(_profilePresentData.GetRecipient().Character.Id, Data));
        }

        /// <summary>
        /// The subscription is undone by OnDescriptionViewDestroy, which PrepareDescriptionView
        /// hooks to the view's OnDestroyed.
        /// </summary>
        public void HandleOpenPresentDescription() {
            _descriptionView = Main.Instance.GuiManager.ShowDialog<PresentDescriptionDialog>();
            PrepareDescriptionView(_descriptionView);
            Main.Instance.Session.Presents.OnPresentsChanged += OnPresentsChange;
        }

        private void OnDescriptionViewDestroy() {
            Main.Instance.Session.Presents.OnPresentsChanged -= OnPresentsChange;
            _descriptionView = null;
        }

        private void HandleOpenSenderInfo(CharacterTooltip tooltip) {
            // The tooltip is hidden when the sender's name is hidden or the sender is fake.
            if (!IsVisibleSenderName() || IsSenderFake()) {
                tooltip.Hide();
                return;
            }

            var context = CreateDefaultTooltip(Data.GetSender().Character);
            // The tooltip opens only if the context offers at least one button; otherwise it is
            // hidden.
            if (context != null && context.HasButtons()) {
                tooltip.Init(context);
            } else {
                tooltip.Hide();
            }
        }

        private void HandleNextPresent(IPresentDescriptionView view) {
            if (_next != null) {
                _next.PrepareDescriptionView(view);
            }
        }

        private void HandlePreviousPresent(IPresentDescriptionView view) {
            if (_previous != null) {
                _previous.PrepareDescriptionView(view);
            }
        }

        private static CharacterTooltipContext CreateDefaultTooltip(Character character) {
            return new CharacterTooltipContext(
                CharacterTooltipContext.Type.Default,
                new TooltipCharacterInfo(character)
            );
        }

        private void HandleRemovePresent() {
            var dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog(Localization.Get("LID.Presents.Description.Delete.Title"),
                                   Localization.Get("LID.Presents.Description.Delete.Description"),
                                   Localization.Get("LID.Presents.Description.Delete.Button.Ok"),
                                   Localization.Get("LID.Cancel"));
            dialog.OnYesNo = OnRemovePresentConfirm;
        }

        private void OnRemovePresentConfirm(bool confirm) {
            if (!confirm) {
                return;
            }
            
            // The dialog closes even if removal is skipped. An expired present is not removed
            // here.
            CloseDescriptionDialog();
            
            if (Main.Instance.Session.Presents.IsExpired(Data)) {
                return;
            }
            
            // The server removal is sent only after the local removal succeeds, which needs a
            // nonzero entry id.
            if (Main.Instance.Session.Presents.RemoveReceivedPresentInRuntime(Game.Id, Data)) {
                PresentCommands.SendRemovePresent(Data);
            }
        }

        private bool IsVisibleSenderName() {
            // The name is hidden only on someone else's profile when the sender chose
            // ONLY_RECIPIENT.
            if (!_profilePresentData.IsOurProfile() &&
                Data.GetSenderVisibilityState() == ReceievedPresentEntry.Types.VisibilityState.ONLY_RECIPIENT) {
                return false;
            }

            return true;
        }

        private void OnPresentsChange(int characterId, bool addedOrRemoved) {
            // Runs for changes to any character, and only this present's expiry decides whether
            // the dialog closes.
            if (Main.Instance.Session.Presents.IsExpired(Data)) {
                CloseDescriptionDialog();
            }
        }

        private void CloseDescriptionDialog() {
            if (_descriptionView != null) {
                _descriptionView.Hide(false);
            }
            _descriptionView = null;
        }
    }

}
