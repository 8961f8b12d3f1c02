/*
 * Supplies the share-to-chat dialog with a gemstone entry, its title and placeholder text, and the
 * caller's button set. On send it passes the entry and the message to the chosen chat.
 * CreateCooldown looks up the entry's GemstoneId in DataHelper.Gemstones so the rarity-based
 * cooldown can check that gemstone's rarity.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.ShareToChat.Cooldown;

namespace Sh.UnityUI.Dialogs.ShareToChat
{
	public class ShareGemstoneController : IShareToChatDialogController
	{
		private readonly GemstoneEntry _gemstone;
		private readonly ShareToChatDialogButtons _buttonsType;

		public ShareGemstoneController(GemstoneEntry gemstone, ShareToChatDialogButtons buttonsType)
		{
			_gemstone = gemstone;
			_buttonsType = buttonsType;
		}

		public void OnShare(ChatType chatType, string message)
		{
			Main.Instance.Session.Chat.TrySendGemstoneMessage(_gemstone, message, chatType);
		}

		public string GetLocalizedTitle()
		{
			return Localization.Get("LID.ShareGemstone.Title");
		}

		public string GetLocalizedDescription()
		{
			return Localization.Get("LID.ShareGemstone.Placeholder");
		}

		public ShareToChatDialogButtons GetButtonsType()
		{
			return _buttonsType;
		}

		public IShareToChatCooldownController CreateCooldown()
		{
			Gemstone gemstone = DataHelper.Gemstones.GetGemstone(_gemstone.GemstoneId);
			return new ShareRareEntityCooldownController(gemstone.Rarity);
		}
	}
}
