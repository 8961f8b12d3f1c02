namespace Sh.ServerInteraction
{
	/// <summary>
	/// A notification from the server goes to the session's notification processors; applying one
	/// tells the server it was taken.
	/// </summary>
	public static class NotificationCommand
	{
		public static void Process(BaseResponse response)
		{
			Main.Instance.Session.Notifications.Process(response.GetExtension(Notification.Cmd));
		}

		public static void Apply(int notificationId)
		{
			Main.Instance.Session.Notifications.Apply(notificationId);
		}
	}
}
