/*
 * Adapts a news message to the notification system. NewsTrigger gives a storage id and builds a
 * ViewMessage, which opens a notification view with the header and text. The view's completion
 * callback raises OnComplete.
 */
using System;
using Sh.News;

namespace Sh.UnityUI
{
    /// <summary>
    /// Pop-up notices: a news message's trigger shows its header and text in the notification
    /// view, and a click on it opens the news.
    /// </summary>
    public static class NotificationMessageController
    {
        public class NewsTrigger : INotificationMessageTrigger
        {
            private readonly INewsMessage _message;

            public NewsTrigger(INewsMessage message)
            {
                _message = message;
            }

            public string GetNotificationMessageStorageId()
            {
                // Built from the reception time and the concrete type name, so the same message
                // always yields the same id, and messages of different types received at one time
                // get different ids.
                return "news_" + _message.ReceptionTime + "_" + _message.GetType().Name;
            }

            public INotificationMessage GetNotificationMessage()
            {
                var data = new NotificationMessageData { title = _message.LocalizedHeader, body = _message.LocalizedText };
                // Each call builds a new ViewMessage whose last show time starts at 0.
                return new ViewMessage(data, () => Game.Instance.Location.News.ShowNews());
            }
        }

        private class ViewMessage : INotificationMessage
        {
            private readonly NotificationMessageData _data;
            private readonly Action _clickHandler;
            /// <summary>
            /// 0 until the first Show, then the server time of the latest Show.
            /// </summary>
            private int _lastShowTime;

            public event Action OnComplete;

            public ViewMessage(NotificationMessageData data, Action clickHandler)
            {
                _data = data;
                _clickHandler = clickHandler;
            }

            public int GetLastShowTime()
            {
                return _lastShowTime;
            }

            public void Show()
            {
                _lastShowTime = GameTime.ServerTime;
                // Every Show creates a new view; its third callback raises OnComplete only if
                // someone subscribed.
                Main.Instance.GuiFactory.CreateGui<NotificationMessageView>().Init(_data, _clickHandler, () =>
                {
                    if (OnComplete != null)
                    {
                        OnComplete();
                    }
                });
            }
        }
    }
}
