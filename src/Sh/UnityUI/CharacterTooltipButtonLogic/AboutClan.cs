/*
 * Tooltip button that opens the clan dialog for the character's clan, and is grayed out for
 * characters without one. A click subscribes to the clan manager's ClanDataChanged event and
 * requests that clan's info. The response handler then unsubscribes, hides the tooltip, optionally
 * closes open dialogs and shows ClanDialog with the back action and an optional close callback.
 */
using Sh.Clans;
using Sh.UnityUI.Dialogs.Clans;
using Sh.Utils.Log;
using Log = Sh.Utils.Log;

namespace Sh.UnityUI.CharacterTooltipButtonLogic
{
    public class AboutClan : ICharacterTooltipButtonLogic
    {
        private readonly ITooltipCharacterInfo _character;
        private readonly System.Action _backAction;
        private readonly System.Action _hideClanDialogAction;
        private readonly System.Action _hideTooltipAction;
        private readonly bool _closeActiveDialogs;
        /// <summary>
        /// Set while a request is pending, so repeated clicks send no second request; cleared when
        /// any response arrives.
        /// </summary>
        private bool _requestSent;

        public AboutClan(ITooltipCharacterInfo character, System.Action backAction,
            System.Action hideTooltipAction, bool closeActiveDialogs, System.Action hideClanDialogCallback)
        {
            _character = character;
            _backAction = backAction;
            _hideClanDialogAction = hideClanDialogCallback;
            _hideTooltipAction = hideTooltipAction;
            _closeActiveDialogs = closeActiveDialogs;
        }

        public CharacterTooltipButtonState GetState()
        {
            if (!_character.HasClan())
            {
                return CharacterTooltipButtonState.GrayedOut;
            }

            return CharacterTooltipButtonState.Enabled;
        }

        public void PerformClick()
        {
            if (_requestSent)
            {
                return;
            }

            _requestSent = true;
            Main.Instance.Session.ClanManager.EventDispatcher.ClanDataChanged += OnClanDataResponse;
            Main.Instance.Session.ClanManager.RequestClanInfo(_character.ClanId);
        }

        private void OnClanDataResponse(IClanDataFull clanData)
        {
            _requestSent = false;
            // An id of 0 is treated as clan not found: a message is shown, the tooltip is hidden
            // and the handler unsubscribes.
            if (clanData.Id == 0)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Error.ClanNotFound"));
                _hideTooltipAction();
                Main.Instance.Session.ClanManager.EventDispatcher.ClanDataChanged -= OnClanDataResponse;
                return;
            }

            // A response for another clan is logged and ignored. The handler stays subscribed, so
            // the matching response can still open the dialog.
            if (clanData.Id != _character.ClanId)
            {
                Log.Logger.Warning($"{nameof(AboutClan)}.{nameof(OnClanDataResponse)} another clan {clanData.Id} vs {_character.ClanId}");
                return;
            }
            Main.Instance.Session.ClanManager.EventDispatcher.ClanDataChanged -= OnClanDataResponse;

            _hideTooltipAction();

            if (_closeActiveDialogs)
            {
                Main.Instance.GuiManager.CloseActiveDialogs();
            }

            var dialog = Main.Instance.GuiManager.ShowDialog<ClanDialog>();
            dialog.Init(false, clanData, _backAction);
            if (_hideClanDialogAction != null)
            {
                dialog.AddCloseCallback(_hideClanDialogAction);
            }
        }

        public bool AfterDelimiter()
        {
            return false;
        }

        public void Dispose()
        {
            // Unsubscribes so a response arriving after disposal is not handled.
            Main.Instance.Session.ClanManager.EventDispatcher.ClanDataChanged -= OnClanDataResponse;
        }

        public bool ShouldHideOnClick()
        {
            return false;
        }
    }
}
