/*
 * Cooldown policy that never blocks sharing, shows no message and records nothing.
 */
using Sh.ServerInteraction;

namespace Sh.UnityUI.Dialogs.ShareToChat.Cooldown
{
	public class ShareWithoutCooldownController : IShareToChatCooldownController
	{
		public bool UnderCooldown(ChatType chatType)
		{		
			return false;
		}

		public void OnShareNotAvailable(ChatType chatType)
		{
		}

		public void SaveCooldownTime(ChatType chatType)
		{
		}
	}
}
