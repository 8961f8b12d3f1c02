using System;
using System.Collections.Generic;
using Sh.UnityUI;

namespace Sh.News
{
	/// <summary>
	/// The news the player has received this session (from notifications, offers, votes), newest
	/// last; the news dialog lists them, and each one's notice pops up as it arrives.
	/// </summary>
	public class CustomNewsAggregator
	{
		public readonly LockableVoidEvent ChangedEvent = new LockableVoidEvent();

		private readonly List<INewsMessage> _messages = new List<INewsMessage>();

		public IList<INewsMessage> Messages
		{
			get { return _messages; }
		}

		public void Add(INewsMessage message)
		{
			_messages.Add(message);
			ChangedEvent.Call();
			Main.Instance.Session.NotificationMessages.Show(new List<INotificationMessageTrigger> { message.GetNotificationMessageTrigger() });
		}

		public void RemoveMessage(INewsMessage message)
		{
			if (_messages.Remove(message))
			{
				message.OnRemove();
				ChangedEvent.Call();
			}
		}

		public void RemoveMessages(Predicate<INewsMessage> filter)
		{
			var removed = _messages.FindAll(filter);
			foreach (var message in removed)
			{
				_messages.Remove(message);
				message.OnRemove();
			}

			if (removed.Count > 0)
			{
				ChangedEvent.Call();
			}
		}
	}
}
