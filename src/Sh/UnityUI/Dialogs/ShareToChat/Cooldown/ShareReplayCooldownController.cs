/*
 * Replay sharing cooldown, read from the chat controller for the given chat type rather than from
 * local storage. The wait shown is the controller's end time minus the server time, clamped at
 * zero. SaveCooldownTime records nothing here.
 */
using Sh.ServerInteraction;
using Sh.UnityUI.GuiSystem;

namespace Sh.UnityUI.Dialogs.ShareToChat.Cooldown
{
	public class ShareReplayCooldownController : IShareToChatCooldownController
	{
		public bool UnderCooldown(ChatType chatType)
		{		
			return Main.Instance.Session.Chat[chatType].GetReplayCooldown().IsUnderCooldown();
		}

		public void OnShareNotAvailable(ChatType chatType)
		{
			var chatController = Main.Instance.Session.Chat[chatType];
			int shareUnavallableEndTime = chatController.GetReplayCooldown().GetEndTime();
			int currentTime = GameTime.ServerTime;

			int remainingTime = shareUnavallableEndTime - currentTime;
			if (remainingTime < 0)
			{
				remainingTime = 0;
			}

			Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.AttackLog.Replay.SharingNotAvailable", DateUtils.FormatSeconds(remainingTime)));
		}

		public void SaveCooldownTime(ChatType chatType)
		{
		}
	}
}
