/*
 * Shows a modal refund warning whose caption, texts and list lines come from a warning level
 * picked by the notification's refund count and large-payer flag. Closing, going back or
 * ApplyAndHide applies the notification without waiting for the result and hides the dialog. The
 * support button instead shows a throbber, desaturates the listed buttons and waits for the
 * server, then hides or reloads and opens support. ShouldReload, set at Init or later through
 * SetShouldReload, makes the close and support paths reload the scene with forced authorization.
 */
using Sh.ResourceLoading.Icons;
using static Sh.Settings.RefundSettings.Types;
using Sh.UI;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Refunds
{
    public class RefundWarningDialog : BaseDialog
    {
        [SerializeField]
        private Image _icon;

        [SerializeField]
        private Text _captionText;

        [SerializeField]
        private Text _topText;

        [SerializeField]
        private Text _bottomText;

        [SerializeField]
        private RectTransform _linesContainer;

        [SerializeField]
        private RefundWarnindDialogLine _linePrefab;

        [SerializeField]
        private GameObject _throbber;

        [SerializeField]
        private GameObject[] _buttonsToDisable;

        private int _notificationId;
        /// <summary>
        /// Guards ApplyWithCallback so the notification is applied at most once, whichever of
        /// close, back, support or ApplyAndHide comes first.
        /// </summary>
        private bool _applied;

        public bool ShouldReload { get; private set; }

        public override bool IsModal()
        {
            return true;
        }

        public void Init(RefundWarningNotification notification, int notificationId, bool shouldReload)
        {
            _throbber.SetActive(false);
            ShouldReload = shouldReload;
            _notificationId = notificationId;
            _icon.gameObject.SetActive(false);

            // The icon stays hidden until its image has loaded.
            RawIconLoader.Load(_icon, "PrincessScared", () =>
            {
                _icon.gameObject.SetActive(true);
            });

            RefundWarningLevel warningLevel = DataHelper.Refunds.GetWarningLevel(notification.RefundsCount, notification.LargePayedPlayer);
            _captionText.text = Localization.Get(warningLevel.Caption);
            _topText.text = Localization.Get(warningLevel.TopText);
            // An empty BottomText key leaves the bottom text blank instead of localizing it.
            _bottomText.text = !string.IsNullOrEmpty(warningLevel.BottomText)
                ? Localization.Get(warningLevel.BottomText)
                : string.Empty;
            // Each entry of LinesList is a localization key that becomes one line built from
            // _linePrefab under _linesContainer.
            UIUtils.EnsureChildrenCountAndInitElements<RefundWarnindDialogLine, string>(
                _linesContainer, 
                _linePrefab,
                warningLevel.LinesList,
                (line, value) =>
                {
                    line.Init(Localization.Get(value));
                });
        }

        public void OnSupportClick()
        {
            // Support waits for the server: the throbber is shown and the listed buttons are
            // desaturated while the apply request is pending.
            _throbber.SetActive(true);
            foreach (GameObject button in _buttonsToDisable)
            {
                Desaturation.SetEnabled(button, true);
            }

            ApplyWithCallback(OnApplyResponse);
        }

        private void OnApplyResponse(BaseResponse obj)
        {
            // On an error or failed authorization the dialog is left as it is and support is not
            // opened.
            if (obj.Type == BaseResponse.Types.Type.ERROR 
                || obj.Type == BaseResponse.Types.Type.AUTHORIZE_FAIL)
            {
                return;
            }

            if (ShouldReload)
            {
                StartReload();
            }
            else
            {
                Hide(false);
            }

            MRGSWrapper.OpenSupportOnMakeRequestCategory();
        }

        public override bool IsHandleBackForbidden()
        {
            return false;
        }

        public override void HandleBack()
        {
            OnCloseClick();
        }

        public void OnCloseClick()
        {
            // Unlike the support path, closing ignores the apply response; it hides first and
            // reloads afterwards when ShouldReload is set.
            ApplyWithCallback();

            Hide(false);

            if (ShouldReload)
            {
                StartReload();
            }
        }

        private static void StartReload()
        {
            // Forces authorization on the next start before reloading the scene for the refund
            // reason.
            AuthorizeTask.SetForcedAuthorizationNextTime();
            Main.Instance.SceneController.Reload(ReloadReason.Refund);
        }

        public void ApplyAndHide()
        {
            ApplyWithCallback();
            Hide(false);
        }

        private void ApplyWithCallback(System.Action<BaseResponse> onAnyResponse = null)
        {
            if (_applied)
            {
                return;
            }

            _applied = true;
            // With no callback given, an empty lambda is passed, so the notifications call always
            // receives a handler.
            Main.Instance.Session.Notifications.ApplyWithCallback(_notificationId, onAnyResponse ?? (response => { }));
        }

        public void SetShouldReload()
        {
            ShouldReload = true;
        }
    }
}
