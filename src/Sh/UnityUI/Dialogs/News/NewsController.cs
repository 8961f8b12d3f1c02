using System.Collections.Generic;
using System.Linq;
using Scripts.UnityUI.Dialogs.AdminMessages;
using Sh.News;
using Sh.ServerInteraction;

namespace Sh.UnityUI.Dialogs.News
{
    /// <summary>
    /// The location's news: the admin messages the server sent and the session's own news
    /// (notifications, offers, votes). Counts the unread ones for the main screen's badge and
    /// opens the news dialog.
    /// </summary>
    public class NewsController
    {
        public readonly LockableVoidEvent ChangedEvent = new LockableVoidEvent();

        private readonly List<NewsState> _adminMessages = new List<NewsState>();

        private readonly CustomNewsAggregator _customNews;

        public NewsController()
        {
            _customNews = Main.Instance.Session.NewsAggregator;
            _customNews.ChangedEvent.Add(ChangedEvent.Call);
        }

        public void SetAdminMessages(IList<AdminMessagesResponse.Types.AdminMessageEntry> messages)
        {
            _adminMessages.Clear();
            _adminMessages.AddRange(messages.Select(entry => new NewsState(entry)));
            ChangedEvent.Call();
        }

        public int GetNonReadNewsCount()
        {
            return _adminMessages.Count(m => !m.WasRead && !m.IsExpired()) + _customNews.Messages.Count(m => !m.WasRead && !m.IsExpired());
        }

        public void ShowNews()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<NewsDialog>();
            // The session's own news are personal messages: they go to the mail tab with the admin mail.
            var mails = new List<INewsMessage>(_customNews.Messages);
            mails.AddRange(GetAdminMessages(AdminMessage.Types.Category.MESSAGE));
            dialog.Init(mails, GetAdminMessages(AdminMessage.Types.Category.NEWS), GetAdminMessages(AdminMessage.Types.Category.FEATURE), ChangedEvent.Call);
            dialog.ShowOnCategory(AdminMessage.Types.Category.MESSAGE);
        }

        private List<INewsMessage> GetAdminMessages(AdminMessage.Types.Category category)
        {
            return _adminMessages.Where(m => m.GetCategory() == category).Cast<INewsMessage>().ToList();
        }

        public void Dispose()
        {
            _customNews.ChangedEvent.Remove(ChangedEvent.Call);
        }
    }
}
