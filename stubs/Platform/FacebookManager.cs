// Stand-in for the Facebook SDK as the game reaches it (not the real product): no Facebook app can
// be reached here, so the player is never logged in, LoggedInEvent and AccountInfoGot never fire,
// friend requests answer with no result and nothing is shared, sent or logged.
using System;
using Facebook.Unity;
using Sh.ServerInteraction;

namespace Sh
{
	public static class FacebookManager
	{
		/// <summary>The argument tells whether the change came from the player's own action.</summary>
		public static event Action<bool> LoggedInEvent;

		public static event Action AccountInfoGot;

		public static string CurrentFacebookAccountId
		{
			get { return null; }
		}

		public static void Initialize()
		{
		}

		public static bool IsLoggedIn()
		{
			return false;
		}

		public static void RequestFriends(Action<IGraphResult> callback, int limit, int offset)
		{
			callback(null);
		}

		public static void SendGiftMessage(FindFriendsResponse.Types.SocialFriend socialFriend)
		{
		}

		public static void ShareScreenshot(byte[] screenshot)
		{
		}

		public static void OpenCommunity()
		{
		}

		public static void LogAchievedLevelEvent(int level)
		{
		}

		public static void LogPurchase(float priceUsd, int paymentNumber)
		{
		}
	}
}
