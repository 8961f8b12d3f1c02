/*
 * Shows or removes notifications for a list of triggers and exposes a hide event.
 */
using System;
using System.Collections.Generic;

namespace Sh.UnityUI
{
	public interface INotificationMessageController
	{
		event Action OnHideNotification;
		bool IsShowingNow();
		void Show(List<INotificationMessageTrigger> triggers);
		void Remove(List<INotificationMessageTrigger> triggers);
	}
}
