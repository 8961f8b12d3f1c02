/*
 * Panel for clan news messages: invites, kicks and cancelled join requests. Show sets the header
 * and text, creates the clan emblem and then calls RefreshContent, which picks the visible buttons
 * by the message's concrete type. Invites get accept and decline buttons, desaturated while the
 * clan manager is locked, plus inviter details. Kicks and cancellations get only a remove button.
 * The panel refreshes on clan lock and membership events, subscribed in Awake and removed in
 * OnDestroy. The click handlers check clan state before calling the clan manager.
 */
using Scripts.UnityUI.Dialogs.Clans;
using Sh;
using Sh.Clans;
using Sh.News;
using Sh.ServerInteraction;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace UnityUI.Dialogs.News
{
    public class ClanMessageNewsContent : MonoBehaviour
    {
        [SerializeField]
        private Text _headerText;

        [SerializeField]
        private Text _text;

        [SerializeField]
        private RectTransform _acceptButton;

        [SerializeField]
        private RectTransform _declineButton;

        [SerializeField]
        private RectTransform _removeNotificationButton;

        [SerializeField]
        private RectTransform _emblemContainer;

        [SerializeField]
        private ClanEmblemView _emblemPrefab;

        [SerializeField]
        private Text _clanName;

        [SerializeField]
        private Text _inviterLevel;

        [SerializeField]
        private Text _inviterName;

        [SerializeField]
        private RectTransform _inviterContainer;

        [SerializeField]
        private RectTransform _infoButton;

        private BaseClanNewsMessage _message;

        public void Show(BaseClanNewsMessage message)
        {
            gameObject.SetActive(true);
            _message = message;

            _headerText.text = message.LocalizedHeader;
            _text.text = message.LocalizedText;

            InitClanEmblem();

            RefreshContent();
        }

        private void RefreshContent()
        {
            // Any other message type only logs an error and leaves the buttons as they were.
            if (_message is InviteToClanNewsMessage)
            {
                _acceptButton.gameObject.SetActive(true);
                _declineButton.gameObject.SetActive(true);
                // The desaturated material only changes how the buttons look. Clicks still reach
                // the handlers, which check the lock themselves.
                _acceptButton.GetComponent<Image>().material = (!Main.Instance.Session.ClanManager.IsLocked()) ? Main.Instance.MaterialsCollection.DefaultUIMaterial : Main.Instance.MaterialsCollection.DesaturateMaterial;
                _declineButton.GetComponent<Image>().material = (!Main.Instance.Session.ClanManager.IsLocked()) ? Main.Instance.MaterialsCollection.DefaultUIMaterial : Main.Instance.MaterialsCollection.DesaturateMaterial;
                _removeNotificationButton.gameObject.SetActive(false);
                _inviterContainer.gameObject.SetActive(true);

                // The cast is valid because of the type check above.
                var character = (_message as InviteToClanNewsMessage).GetCharacter();
                _inviterLevel.text = StringUtils.FormatInt(character.Level);
                _inviterName.text = character.Name;
            }
            else if (_message is KickedFromClanNewsMessage || _message is JoinToClanRequestCancelledNewsMessage)
            {
                _inviterContainer.gameObject.SetActive(false);
                _acceptButton.gameObject.SetActive(false);
                _declineButton.gameObject.SetActive(false);
                _removeNotificationButton.gameObject.SetActive(true);
            }
            else
            {
                Sh.Utils.Log.Logger.Error("DebugClanNewsContent.Init unknown message type " + _message.GetType().Name);
            }
        }

        private void Awake()
        {
            // RefreshContent reads _message, so these handlers depend on Show having run before
            // either event fires.
            Main.Instance.Session.ClanManager.EventDispatcher.LockStateChanged += OnLockStateChanged;
            Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan += OnPlayerClanChanged;
        }

        private void OnDestroy()
        {
            // These removals match the subscriptions in Awake, so a destroyed panel is no longer
            // called by the dispatcher.
            Main.Instance.Session.ClanManager.EventDispatcher.LockStateChanged -= OnLockStateChanged;
            Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan -= OnPlayerClanChanged;
        }

        private void OnPlayerClanChanged()
        {
            RefreshContent();
        }

        private void OnLockStateChanged()
        {
            RefreshContent();
        }

        private void InitClanEmblem()
        {
            var emblem = Instantiate(_emblemPrefab, _emblemContainer, false);
            emblem.Init(_message.GetClanData().Emblem);
            _clanName.text = _message.GetClanData().Name;
        }

        public void OnAcceptButtonClicked()
        {
            // The checks run in order: already in a clan, no clan room, then locked. Only the
            // first failing check shows its message.
            if (Main.Instance.Session.ClanManager.IsPlayerInClan())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Join.AlreadyInAnotherClan"));
                return;
            }

            if (!Main.Instance.Session.ClanManager.HasClanRoom())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.BuildClanRoomFirst"));
                return;
            }

            if (Main.Instance.Session.ClanManager.IsLocked())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.Wait"));
                return;
            }

            // Accepts using the clan id stored in the message's clan data.
            Main.Instance.Session.ClanManager.AcceptInviteToClan(_message.GetClanData().Id);
        }

        public void OnDeclineButtonClicked()
        {
            // Declining only checks the lock, not membership or the clan room.
            if (Main.Instance.Session.ClanManager.IsLocked())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.Wait"));
                return;
            }

            Main.Instance.Session.ClanManager.DeclineInviteToClan(_message.GetClanData().Id);
        }

        public void OnRemoveNotificationButtonClicked()
        {
            // Applies the notification by id and removes the message in one call.
            Main.Instance.Session.Notifications.ApplyAndRemoveMessage(_message, _message.GetNotificationId());
        }

        public void OnInfoClick()
        {
            var context = CharacterTooltipContext.CreateForClanInfo(_message.GetClanData().Name, _message.GetClanData().Id, OnBackToDialog);
            // With no buttons in the context, the click does nothing.
            if (context.HasButtons())
            {
                // The tooltip is opened for the nearest parent GuiBase and positioned at the info
                // button.
                var tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(this.GetComponentInParent<GuiBase>(), _infoButton.position);
                tooltip.Init(context);
            }
        }

        /// <summary>
        /// The tooltip's back action reopens the news view.
        /// </summary>
        private void OnBackToDialog()
        {
            Game.Instance.Location.News.ShowNews();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
