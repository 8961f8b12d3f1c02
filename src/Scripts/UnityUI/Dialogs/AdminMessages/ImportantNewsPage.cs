/*
 * Pages through a list of news one message at a time. Init stores the list and callbacks and picks
 * the start index. Every show, including the first, refreshes the arrow buttons, fills the content
 * and reports the message as read through the callback.
 */
using System;
using System.Collections.Generic;
using Sh.News;
using UnityEngine;

namespace Scripts.UnityUI.Dialogs.AdminMessages
{
    /// <summary>
    /// The important tab: one message at a time (the asked one, else the first), paged with the
    /// arrows; each shown message counts as read.
    /// </summary>
    public class ImportantNewsPage : MonoBehaviour
    {
        [SerializeField] private global::UnityUI.Dialogs.News.OneNewsDynamicContent _content;
        [SerializeField] private GameObject _previousButton;
        [SerializeField] private GameObject _nextButton;

        private List<INewsMessage> _news;
        private Action<INewsMessage> _claimReward;
        private Action<INewsMessage> _messageWasRead;
        private int _index;

        public void Init(List<INewsMessage> news, INewsMessage messageToShow, Action<INewsMessage> claimReward, Action<INewsMessage> messageWasRead)
        {
            _news = news;
            _claimReward = claimReward;
            _messageWasRead = messageWasRead;
            // IndexOf gives -1 for a message not in the list, and Max turns that into 0: the first
            // message.
            _index = messageToShow != null ? Math.Max(0, news.IndexOf(messageToShow)) : 0;
            Show();
        }

        public void OnNextClick()
        {
            _index++;
            Show();
        }

        public void OnPreviousClick()
        {
            _index--;
            Show();
        }

        /// <summary>
        /// The arrows hide at the ends, which keeps clicks within range: index 0 hides previous,
        /// and with 3 messages index 2 hides next.
        /// </summary>
        private void Show()
        {
            _content.gameObject.SetActive(_news.Count > 0);
            _previousButton.SetActive(_index > 0);
            _nextButton.SetActive(_index < _news.Count - 1);
            if (_news.Count == 0)
            {
                return;
            }

            var message = _news[_index];
            _content.Init(message, _claimReward);
            _messageWasRead(message);
        }
    }
}
