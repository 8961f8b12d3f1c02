/*
 * Contract for the info views GemItemInfoDialog instantiates: init from item data, share-to-chat
 * visibility and handling.
 */
namespace Sh.UnityUI.Dialogs.Gemstones.ItemInfo
{
	using UnityEngine;
	using UnityUI.Dialogs.ShareToChat;

	public abstract class GemItemInfoView : MonoBehaviour
	{
		public abstract void Init(GemDragItemData data);

		public abstract bool IsShareToChatButtonVisible();

		public abstract void HandleShareToChat(ShareToChatDialogButtons buttonsType);
	}
}
