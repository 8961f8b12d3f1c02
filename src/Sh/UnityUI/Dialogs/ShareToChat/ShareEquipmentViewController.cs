/*
 * Supplies the share-to-chat dialog with an equipment view and sends only the view's Id with the
 * message. The button set comes from the caller. Sharing is never rate-limited, because
 * CreateCooldown returns the no-cooldown policy.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.ShareToChat.Cooldown;

namespace Sh.UnityUI.Dialogs.ShareToChat
{
	public class ShareEquipmentViewController : IShareToChatDialogController
	{
		private readonly EquipmentView _equipmentView;
		private readonly ShareToChatDialogButtons _buttonsType;

		public ShareEquipmentViewController(EquipmentView equipmentView, ShareToChatDialogButtons buttonsType)
		{
			_equipmentView = equipmentView;
			_buttonsType = buttonsType;
		}

		public void OnShare(ChatType chatType, string message)
		{
			Main.Instance.Session.Chat.TrySendEquipmentViewMessage(_equipmentView.Id, message, chatType);
		}

		public string GetLocalizedTitle()
		{
			return Localization.Get("LID.ShareEquipmentView.Title");
		}

		public string GetLocalizedDescription()
		{
			return Localization.Get("LID.ShareEquipmentView.Title");
		}

		public ShareToChatDialogButtons GetButtonsType()
		{
			return _buttonsType;
		}

		public IShareToChatCooldownController CreateCooldown()
		{
			return new ShareWithoutCooldownController();
		}
	}
}
