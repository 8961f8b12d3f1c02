/*
 * Supplies the share-to-chat dialog with an equipment entry, its title and placeholder text, and
 * the caller's button set. On send it passes the entry and the typed message to the chosen chat.
 * For the cooldown, it looks up the entry's EquipmentId in DataHelper.EquipmentData to get the
 * rarity that the rarity-based cooldown checks.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.ShareToChat.Cooldown;

namespace Sh.UnityUI.Dialogs.ShareToChat
{
	public class ShareEquipmentController : IShareToChatDialogController
	{
		private readonly EquipmentEntry _equipment;
		private readonly ShareToChatDialogButtons _buttonsType;

		public ShareEquipmentController(EquipmentEntry equipment, ShareToChatDialogButtons buttonsType)
		{
			_equipment = equipment;
			_buttonsType = buttonsType;
		}

		public void OnShare(ChatType chatType, string message)
		{
			Main.Instance.Session.Chat.TrySendEquipmentMessage(_equipment, message, chatType);
		}

		public string GetLocalizedTitle()
		{
			return Localization.Get("LID.ShareEquipment.Title");
		}

		public string GetLocalizedDescription()
		{
			return Localization.Get("LID.ShareEquipment.Placeholder");
		}

		public ShareToChatDialogButtons GetButtonsType()
		{
			return _buttonsType;
		}

		public IShareToChatCooldownController CreateCooldown()
		{
			return new ShareRareEntityCooldownController(DataHelper.EquipmentData.GetEquipment(_equipment.EquipmentId).Rarity);
		}
	}
}
