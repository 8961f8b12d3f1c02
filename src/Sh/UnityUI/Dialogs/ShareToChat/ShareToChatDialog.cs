using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ShareToChat
{
    /// <summary>
    /// Sharing something to a chat with a message of the player's own: one button per chat the
    /// share allows. A chat under its cooldown says how long to wait instead of sending.
    /// </summary>
    public class ShareToChatDialog : BaseDialog
    {
        [SerializeField]
        private Text _title;

        [SerializeField]
        private InputField _message;

        [SerializeField]
        private Text _placeholder;

        [SerializeField]
        private GameObject _globalChatButton;

        private IShareToChatDialogController _controller;
        private IShareToChatCooldownController _cooldown;

        public void Init(IShareToChatDialogController controller)
        {
            _controller = controller;
            _cooldown = controller.CreateCooldown();
            _title.text = controller.GetLocalizedTitle();
            _placeholder.text = controller.GetLocalizedDescription();
            _globalChatButton.SetActive(controller.GetButtonsType() == ShareToChatDialogButtons.All);
        }

        public void OnShareToGlobalClick()
        {
            Share(ChatType.GLOBAL);
        }

        public void OnShareToClanClick()
        {
            Share(ChatType.CLAN);
        }

        private void Share(ChatType chatType)
        {
            if (_cooldown.UnderCooldown(chatType))
            {
                _cooldown.OnShareNotAvailable(chatType);
                return;
            }
            _controller.OnShare(chatType, _message.text);
            _cooldown.SaveCooldownTime(chatType);
            Hide();
        }
    }
}
