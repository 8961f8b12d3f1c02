/*
 * Notification that shows, exposes an OnComplete event, and reports its last show time.
 */
using System;

namespace Sh.UnityUI
{
	public interface INotificationMessage
	{
		event Action OnComplete;
		int GetLastShowTime();
		void Show();
	}
}
