using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Clans
{
    /// <summary>
    /// Settings of the clan chat: whether clan war messages count as new messages.
    /// </summary>
    public class ClanChatSettingsDialog : BaseDialog
    {
        [SerializeField]
        private Toggle _clanWarMessagesToggle;

        protected void Start()
        {
            _clanWarMessagesToggle.SetIsOnWithoutNotify(Main.Instance.Session.Chat.GetClanFilter().IsClanWarNewMessagesEnabled());
            _clanWarMessagesToggle.onValueChanged.AddListener(OnClanWarMessagesToggled);
        }

        public void OnClanWarMessagesToggled(bool enabled)
        {
            Main.Instance.Session.Chat.GetClanFilter().SetClanWarNewMessagesEnabled(enabled);
        }
    }
}
