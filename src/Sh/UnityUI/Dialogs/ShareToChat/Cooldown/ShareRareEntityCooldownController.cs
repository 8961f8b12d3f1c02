/*
 * Limits how often items of certain rarities can be shared to each chat, using restriction entries
 * copied from the global settings. A share is blocked only when an entry exists for the chat type,
 * the entry's rarity list contains this rarity, and the saved last share time plus the entry's
 * Cooldown is still after the server time. The timestamp is keyed by chat type alone, so one
 * restricted share starts the cooldown for every listed rarity in that chat.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.GuiSystem;

namespace Sh.UnityUI.Dialogs.ShareToChat.Cooldown
{
	public class ShareRareEntityCooldownController : IShareToChatCooldownController
	{
		private static string ShareToChatCooldownPrefix = "ShareItemToChatTimestamp_";

		private Rarity _rarity;
		private List<SharingItemsInfoToChat> _settigns;

		public ShareRareEntityCooldownController(Rarity rarity)
		{
			_rarity = rarity;
			_settigns = DataHelper.GlobalSettings.SharingRestrictionsList.ToList();
		}

		public bool UnderCooldown(ChatType chatType)
		{
			SharingItemsInfoToChat settingsForChat = GetSettingsForChat(chatType);
			if (settingsForChat == null)
			{
				return false;
			}

			if (settingsForChat.RaritiesList.IndexOf(_rarity) < 0)
			{
				return false;
			}

			int lastShareTime = SharedData.AccountDependent.LoadInt(ShareToChatCooldownPrefix + chatType);
			// Example: a last share at 1000 with a Cooldown of 300 blocks sharing until server
			// time 1300. At 1300 the comparison is false, and sharing is allowed.
			return lastShareTime + settingsForChat.Cooldown > GameTime.ServerTime;
		}

		public void OnShareNotAvailable(ChatType chatType)
		{
			SharingItemsInfoToChat settingsForChat = GetSettingsForChat(chatType);
			if (settingsForChat == null)
			{
				return;
			}

			int lastShareTime = SharedData.AccountDependent.LoadInt(ShareToChatCooldownPrefix + chatType);
			int shareUnavallableEndTime = lastShareTime + settingsForChat.Cooldown;
			int currentTime = GameTime.ServerTime;

			// Clamped to zero so that a message shown after the cooldown has ended never formats a
			// negative duration.
			int remainingTime = shareUnavallableEndTime - currentTime;
			if (remainingTime < 0)
			{
				remainingTime = 0;
			}

			Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Message.DoThisSoon", DateUtils.FormatSeconds(remainingTime)));
		}

		public void SaveCooldownTime(ChatType chatType)
		{
			SharedData.AccountDependent.SaveInt(ShareToChatCooldownPrefix + chatType, GameTime.ServerTime);
		}

		private SharingItemsInfoToChat GetSettingsForChat(ChatType chatType)
		{
			// Takes the first entry for the chat type and ignores any later duplicates. Null means
			// the chat type has no restriction.
			return _settigns.FirstOrDefault(item => item.ChatType == chatType);
		}
	}
}
