/*
 * Tourney win chat message giving the place and whether a chest is included.
 */
using Sh.Chat;

namespace Sh.UnityUI
{
	public interface ITourneyWinChatMessage : ISimpleChatMessage
	{
		int GetPlace();
		bool HasChest();
	}
}
