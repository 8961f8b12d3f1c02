/*
 * Carries one resource share from the dialog to the chat session. The resource, its count and the
 * chat buttons are fixed at construction, while the message text comes from the dialog. The
 * cooldown depends on whether a rarity was given.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.ShareToChat.Cooldown;

namespace Sh.UnityUI.Dialogs.ShareToChat
{
    /// <summary>
    /// Shares an amount of a resource; a rare resource is limited by its rarity's cooldown.
    /// </summary>
    public class ShareResourceController : IShareToChatDialogController
    {
        private readonly ResourceType _resource;
        private readonly int _count;
        private readonly ShareToChatDialogButtons _buttonsType;
        /// <summary>
        /// Null for a resource shared without a rarity; CreateCooldown then picks the controller
        /// without a cooldown.
        /// </summary>
        private readonly Rarity? _rarity;

        public ShareResourceController(ResourceType resource, int count, ShareToChatDialogButtons buttonsType, Rarity? rarity = null)
        {
            _resource = resource;
            _count = count;
            _buttonsType = buttonsType;
            _rarity = rarity;
        }

        public void OnShare(ChatType chatType, string message)
        {
            Main.Instance.Session.Chat.TrySendResourceMessage(_resource, message, _count, chatType);
        }

        public string GetLocalizedTitle()
        {
            return Localization.Get("LID.ShareResource.Title");
        }

        public string GetLocalizedDescription()
        {
            return Localization.Get("LID.ShareResource.Placeholder");
        }

        public ShareToChatDialogButtons GetButtonsType()
        {
            return _buttonsType;
        }

        public IShareToChatCooldownController CreateCooldown()
        {
            // A rarity gives the rarity cooldown controller, and no rarity gives the one without a
            // cooldown. Each call builds a new controller.
            return _rarity.HasValue
                ? (IShareToChatCooldownController) new ShareRareEntityCooldownController(_rarity.Value)
                : new ShareWithoutCooldownController();
        }
    }
}
