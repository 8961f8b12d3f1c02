/*
 * Shows a clan member's request for resource donations. It shows a progress bar of how much has
 * been donated and a donate button sized to one piece. The totals come from the donation settings
 * for the requested resource and grade. The view subscribes to clan lock-state changes for its
 * lifetime and redraws whenever the lock changes.
 */
using Sh.Chat;
using Sh.Clans;
using Sh.Settings;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.ProgressBars;
using Scripts.UnityUI.Dialogs.Clans;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Sh.UnityUI {

    public class ChatCarouselItemContentClanDonateRequest : ChatCarouselItemContent<ClanRequestDonateChatMessage> {
        [SerializeField]
        Text _nameLabel;

        [SerializeField]
        Text _roleLabel;

        [SerializeField]
        ValueProgressBar _progress;

        [SerializeField]
        Image _resourceIcon;

        [SerializeField]
        Image _buttonResourceIcon;

        [SerializeField]
        Text _buttonText;

        [SerializeField]
        Button _button;

        [SerializeField]
        RectTransform _infoButton;

        protected override void RefreshContent() {
            _nameLabel.text = ChatMessage.GetAuthor().GetName();
            _roleLabel.text = ChatMessage.GetEvent().Initiator.RoleBeforeEvent.LocalizedName;
            var eventData = ChatMessage.GetEvent().GetData();
            var resourceType = eventData.RequestedResource;
            var donationRequestGrade = eventData.DonationGrade;
            var donateSetting = DataHelper.Clans.GetDonationSettings(resourceType, donationRequestGrade);
            // The total is the number of pieces times the piece size. The current amount counts
            // the pieces no longer outstanding. For example, with 5 pieces of 100 and 2 left, the
            // total is 500, the current amount is 300, and the text reads "300/500".
            var resourceCount = donateSetting.DonatePiecesCount * donateSetting.DonatePieceSize;
            var currentResourceCount = (donateSetting.DonatePiecesCount - eventData.LeastDonationPieces) * donateSetting.DonatePieceSize;

            _progress.SetProgress(resourceCount, currentResourceCount);
            _progress.SetText(string.Format("{0}/{1}", currentResourceCount, resourceCount));

            var icon = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(resourceType);

            _resourceIcon.sprite = icon;
            _buttonResourceIcon.sprite = icon;
            _buttonText.text = donateSetting.DonatePieceSize.ToString();
            CanDonateButton();
        }

        /// <summary>
        /// Subscribed in Awake and removed in OnDestroy, so the handler lives exactly as long as
        /// this component.
        /// </summary>
        void Awake() {
            Main.Instance.Session.ClanManager.EventDispatcher.LockStateChanged += OnLockStateChanged;
        }

        void OnDestroy() {
            Main.Instance.Session.ClanManager.EventDispatcher.LockStateChanged -= OnLockStateChanged;
        }

        void OnLockStateChanged() {
            RefreshContent();
        }

        /// <summary>
        /// Only the material changes with the donate check. OnDonateClick still calls TryDonate,
        /// which decides the outcome.
        /// </summary>
        void CanDonateButton() {
            var donateSystem = Main.Instance.Session.ClanManager.GetDonateSystem();
            var canDonate = donateSystem.CanDonate(ChatMessage.GetEvent());
            var isInteractable = (canDonate == CanDonateResult.Success);
            _button.GetComponent<Image>().material = isInteractable
                ? Main.Instance.MaterialsCollection.DefaultUIMaterial
                : Main.Instance.MaterialsCollection.DesaturateMaterial;
        }

        public void OnDonateClick() {
            Main.Instance.Session.ClanManager.GetDonateSystem().TryDonate(ChatMessage.GetEvent());
        }

        public void OnInfoButtonClicked() {
            // The tooltip is shown at the info button's position and uses the nearest GuiBase
            // above this view as its parent.
            var dialog = Main.Instance.GuiManager.ShowTooltip<ClanResoursecDonateTooltip>(GetComponentInParent<GuiBase>(), _infoButton.position);
            dialog.Init();
        }
    }
}
