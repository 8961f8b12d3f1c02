/*
 * Supplies the share-to-chat dialog with a replay. On send it passes the replay id, the message
 * and the copied location changes to the chat session. It always offers every button, and its
 * cooldown comes from the replay cooldown held by the chat controller for the selected chat type.
 */
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.ShareToChat.Cooldown;

namespace Sh.UnityUI.Dialogs.ShareToChat
{
	public class ShareReplayController : IShareToChatDialogController
	{
		private readonly long _replayId;
		private CopiedLocationChanges _copiedLocationChanges;

		public ShareReplayController(long replayId, CopiedLocationChanges copiedLocationChanges)
		{
			_replayId = replayId;
			_copiedLocationChanges = copiedLocationChanges;
		}

		public void OnShare(ChatType chatType, string message)
		{
			Main.Instance.Session.Chat.TrySendReplayMessage(_replayId, message, _copiedLocationChanges, chatType);
		}

		public string GetLocalizedTitle()
		{
			return Localization.Get("LID.ShareReplay.Title");
		}

		public string GetLocalizedDescription()
		{
			return Localization.Get("LID.ShareReplay.Placeholder");
		}

		public ShareToChatDialogButtons GetButtonsType()
		{
			return ShareToChatDialogButtons.All;
		}

		public IShareToChatCooldownController CreateCooldown()
		{
			return new ShareReplayCooldownController();
		}
	}
}
