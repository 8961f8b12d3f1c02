/*
 * Notification text as a pair of title and body strings.
 */
namespace Sh.UnityUI
{
	public struct NotificationMessageData
	{
		public string title;
		public string body;
	}
}
