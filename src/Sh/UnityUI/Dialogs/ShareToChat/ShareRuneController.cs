/*
 * Carries a rune share from the dialog to the chat session. Only the rune's id goes with the
 * message, and the chat buttons offered are fixed at construction.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.ShareToChat.Cooldown;

namespace Sh.UnityUI.Dialogs.ShareToChat
{
    /// <summary>
    /// Shares a rune; the cooldown is keyed to the rune's rarity.
    /// </summary>
    public class ShareRuneController : IShareToChatDialogController
    {
        private readonly Rune _rune;
        private readonly ShareToChatDialogButtons _buttonsType;

        public ShareRuneController(Rune rune, ShareToChatDialogButtons buttonsType)
        {
            _rune = rune;
            _buttonsType = buttonsType;
        }

        public void OnShare(ChatType chatType, string message)
        {
            Main.Instance.Session.Chat.TrySendRuneMessage(_rune.Id, message, chatType);
        }

        public string GetLocalizedTitle()
        {
            return Localization.Get("LID.ShareRune.Title");
        }

        public string GetLocalizedDescription()
        {
            return Localization.Get("LID.ShareRune.Placeholder");
        }

        public ShareToChatDialogButtons GetButtonsType()
        {
            return _buttonsType;
        }

        public IShareToChatCooldownController CreateCooldown()
        {
            // A rune always has a rarity, unlike a resource, so every rune share gets the rarity
            // cooldown; each call builds a new controller.
            return new ShareRareEntityCooldownController(_rune.Rarity);
        }
    }
}
