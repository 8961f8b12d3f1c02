/*
 * Supplies the share-to-chat dialog with a craft piece. It provides the localized title and
 * placeholder text and the button set chosen by the caller. Its send action passes the piece, the
 * typed message and the count to the chat session. Each CreateCooldown call returns a new
 * rarity-based cooldown for the piece's rarity.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.ShareToChat.Cooldown;

namespace Sh.UnityUI.Dialogs.ShareToChat
{
	public class ShareCraftPieceController : IShareToChatDialogController
	{
		private readonly CraftPiece _craftPiece;
		private readonly ShareToChatDialogButtons _buttonsType;
		private readonly int _count;

		public ShareCraftPieceController(CraftPiece craftPiece, int count, ShareToChatDialogButtons buttonsType)
		{
			_craftPiece = craftPiece;
			_count = count;
			_buttonsType = buttonsType;
		}

		public void OnShare(ChatType chatType, string message)
		{
			Main.Instance.Session.Chat.TrySendCraftPieceMessage(_craftPiece, message, _count, chatType);
		}

		public string GetLocalizedTitle()
		{
			return Localization.Get("LID.ShareCraftPiece.Title");
		}

		public string GetLocalizedDescription()
		{
			return Localization.Get("LID.ShareCraftPiece.Placeholder");
		}

		public ShareToChatDialogButtons GetButtonsType()
		{
			return _buttonsType;
		}

		public IShareToChatCooldownController CreateCooldown()
		{
			return new ShareRareEntityCooldownController(_craftPiece.Rarity);
		}
	}
}
