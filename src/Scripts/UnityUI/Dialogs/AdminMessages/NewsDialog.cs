/*
 * Drives a three-tab message dialog over three caller-owned lists: mails, news and important. Init
 * stores the lists and an optional change callback and sets the tab counters. ShowOnCategory must
 * then run to pick a tab, set the header and fill the content. The mail and news tabs build one
 * NewsItemView per message and open the selected one in a shared content panel, while the
 * important tab passes its list to ImportantNewsPage. Reading or claiming a message updates its
 * state, recounts the tabs and fires the callback, and Update prunes expired messages from the
 * lists each frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh;
using static Sh.DeviceUtils;
using Sh.News;
using Sh.ServerInteraction;
using Sh.UI;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UnityUI.Dialogs.AdminMessages
{
	public class NewsDialog : BaseDialog 
	{
		[SerializeField] private NewsCategoryButton _mailButton;
		[SerializeField] private NewsCategoryButton _newsButton;
		[SerializeField] private NewsCategoryButton _importantButton;
		[SerializeField] private Text _header;
		[SerializeField] private NewsItemView _newsItem;
		[SerializeField] private RectTransform _newsInCategory;
		[SerializeField] private RectTransform _readableNewsContent;
		[SerializeField] private global::UnityUI.Dialogs.News.OneNewsDynamicContent _oneNewsMessageContent;
		[SerializeField] private Text _noNewsLabel;
		[SerializeField] private Text _noNewsYetLabel;
		[SerializeField] private ImportantNewsPage _importantPage;
		[SerializeField] private GameObject _bottomStripe;
		[SerializeField] private VerticalLayoutGroup _buttonsPanelLayout;
		
		
		/// <summary>
		/// These are the caller's own list instances, not copies, so the removals made by
		/// RemoveExpired are visible to the caller.
		/// </summary>
		private List<INewsMessage> _mails;
		private List<INewsMessage> _news;
		private List<INewsMessage> _important;
		/// <summary>
		/// Holds its default value 0 until the first ShowOnCategory, and SetHeader writes nothing
		/// while it is 0.
		/// </summary>
		private AdminMessage.Types.Category _currentCategory;

		/// <summary>
		/// Remembers the message whose content is open, so a repeated click on it is ignored and a
		/// rebuild in SetNews can reopen it. It is cleared whenever a category is shown or an
		/// expiry is handled.
		/// </summary>
		private INewsMessage _selectedMessage;

		/// <summary>
		/// May be null, and every call site checks it before invoking.
		/// </summary>
		private Action _onNewsChanged;

		public void Init(List<INewsMessage> messages, List<INewsMessage> news, List<INewsMessage> features
			, Action onNewsChanged)
		{
			_mails = messages;
			_news = news;
			_important = features;
			_onNewsChanged = onNewsChanged;
			InitNotRead();
		}

		/// <summary>
		/// Sets each tab counter to how many messages in that list report IsValuable, then
		/// refreshes the header, whose mail title embeds the same count.
		/// </summary>
		private void InitNotRead()
		{
			// now we need to determine position of buttons
			_buttonsPanelLayout.childAlignment = SafeArea.HasHorizontalFields() 
				? TextAnchor.MiddleCenter : TextAnchor.MiddleLeft;

			_mailButton.SetCount(GetValuableNewsFromCategory(_mails));
			_newsButton.SetCount(GetValuableNewsFromCategory(_news));
			_importantButton.SetCount(GetValuableNewsFromCategory(_important));
			
			SetHeader();
		}


		/// <summary>
		/// Clears the selection before rebuilding, so a list tab opens its first message.
		/// messageToShow is used only by the FEATURE branch of SetNews.
		/// </summary>
		public void ShowOnCategory(AdminMessage.Types.Category category, INewsMessage messageToShow = null)
		{
			_currentCategory = category;
			_selectedMessage = null;

			SelectButton();
			
			SetHeader();
			SetNews(messageToShow);
		}

		/// <summary>
		/// Rebuilds the current tab from scratch; because the selection is dropped, the first
		/// message is opened again.
		/// </summary>
		public void RefreshCurrentCategory()
		{
			ShowOnCategory(_currentCategory);
		}
		

		private void SetNews(INewsMessage messageToShow = null)
		{
			// Checked on every rebuild because Update can empty the important list while the
			// dialog is open.
			_importantButton.gameObject.SetActive(_important.Count > 0);
			ClearNews();

			// GetNewsByCategory returns a filtered copy that excludes expired messages.
			var news = GetNewsByCategory(_currentCategory);

			
			var hasNews = news.Count > 0;
			ShowNoNewsLabels(hasNews);
			_oneNewsMessageContent.gameObject.SetActive(hasNews);

			if (_currentCategory == AdminMessage.Types.Category.FEATURE)
			{
				_readableNewsContent.gameObject.SetActive(false);
				_importantPage.gameObject.SetActive(true);
				_bottomStripe.SetActive(false);

				// messageToShow gets OnShow before the page is set up. The page receives
				// ClaimReward and MessageWasRead, so its claims and reads go through the same
				// bookkeeping as the list tabs.
				if (messageToShow != null)
				{
					messageToShow.OnShow();
				}

				_importantPage.Init(news, messageToShow, ClaimReward, MessageWasRead);
				return;
			}
			_bottomStripe.SetActive(true);
			_importantPage.gameObject.SetActive(false);
			_readableNewsContent.gameObject.SetActive(true);

			// True only for the first row created, which alone gets the selected look.
			var isSelected = true;
			foreach (var state in news)
			{
				if (state.IsExpired())
				{
					break;
				}
				
				var newsItem = Instantiate(_newsItem);
				newsItem.Init(state, OnSelectNews);
				newsItem.transform.SetParent(_newsInCategory, false);
				newsItem.SetSelected(isSelected);


				// && binds tighter than ||, so content opens for the first row when nothing is
				// selected, or for the row equal to the remembered selection. Example: after
				// ShowOnCategory, _selectedMessage is null, so the first message opens and becomes
				// the selection, and later rows fail both tests.
				if (isSelected && _selectedMessage == null || state == _selectedMessage)
				{
					ShowOneMessageContent(state);
					newsItem.Refresh();
					_selectedMessage = state;
				}
				isSelected = false;
			}
		}

		
		
		/// <summary>
		/// Both labels follow hasNews. Texts are set only for NEWS and MESSAGE, FEATURE keeps
		/// whatever text they had, and any other value throws.
		/// </summary>
		private void ShowNoNewsLabels(bool hasNews)
		{
			_noNewsLabel.gameObject.SetActive(!hasNews);
			_noNewsYetLabel.gameObject.SetActive(!hasNews);
			if (hasNews)
			{
				return;
			}
			switch (_currentCategory)
			{
				case AdminMessage.Types.Category.NEWS:
					_noNewsLabel.text = Localization.Get("LID.NewsDialog.NoNews");
					_noNewsYetLabel.text = Localization.Get("LID.NewsDialog.NoNewsYet");
					break;
				case AdminMessage.Types.Category.MESSAGE:
					_noNewsLabel.text = Localization.Get("LID.NewsDialog.NoMails");
					_noNewsYetLabel.text = Localization.Get("LID.NewsDialog.NoMails.Yet");
					break;
				case AdminMessage.Types.Category.FEATURE:
					// nothing
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Runs from Update after a list shrank: it clears the selection, notifies the caller, then
		/// updates the rows.
		/// </summary>
		private void RefreshExpired()
		{
			_selectedMessage = null;
			if (_onNewsChanged != null)
			{
				_onNewsChanged();
			}
			RefreshNews();
		}

		/// <summary>
		/// Unity's Destroy takes effect at the end of the frame. Each child is detached first so
		/// childCount drops and the loop ends.
		/// </summary>
		private void ClearNews()
		{
			while (_newsInCategory.childCount > 0)
			{
				Transform c = _newsInCategory.GetChild(0);
				c.SetParent(null);
				Destroy(c.gameObject);
			}
		}

		/// <summary>
		/// The order is OnShow, then filling the panel with the claim callback, then marking the
		/// message read, which also recounts the tabs.
		/// </summary>
		private void ShowOneMessageContent(INewsMessage state)
		{
			state.OnShow();
			_oneNewsMessageContent.Init(state, ClaimReward);
			MessageWasRead(state);
		}

		private void MessageWasRead(INewsMessage state)
		{
			TrySendWasRead(state);
			InitNotRead();
		}
		
		/// <summary>
		/// Expired rows are collected during the loop and destroyed afterwards, so GetChild indices
		/// stay valid while iterating. If any row was removed, SetNews rebuilds the list and
		/// reopens _selectedMessage if it is still present.
		/// </summary>
		private void RefreshNews()
		{
			var newsToRemove = new List<NewsItemView>();
			for (var i = 0; i < _newsInCategory.childCount; ++i)
			{
				var newsV = _newsInCategory.GetChild(i).GetComponent<NewsItemView>();
				newsV.Refresh();
				if (newsV.GetState().IsExpired())
				{
					newsToRemove.Add(newsV);
				}
			}

			foreach (var newsV in newsToRemove)
			{
				newsV.transform.SetParent(null);
				Destroy(newsV.gameObject);
			}

			SetHeader();
			InitNotRead();

			if (newsToRemove.Count>0)
			{
				SetNews();
			}
		}

		/// <summary>
		/// A message that is already read is left alone, so the callback fires only on the first
		/// read.
		/// </summary>
		private void TrySendWasRead(INewsMessage state)
		{
			if (state.WasRead)
			{
				return;
			}

			state.SetWasRead();
			
			if (_onNewsChanged != null)
			{
				_onNewsChanged();
			}
		}
		
		private void SetHeader()
		{
			if (_currentCategory == 0)
			{
				return;
			}
			switch (_currentCategory)
			{
				case AdminMessage.Types.Category.MESSAGE:
					// With 3 valuable mails, the title is the mail title plus " (", the localized
					// count text and ")"; with 0 it is the bare title.
					var title = Localization.Get("LID.NewsDialog.Mail.Title");
					var count = GetValuableNewsFromCategory(_mails);
					if (count > 0)
					{
						title += " (" + Localization.Get("LID.NewsDialog.Mail.IncomingMails", count) + ")";
					}
					_header.text = title;
					break;
				case AdminMessage.Types.Category.NEWS:
					_header.text = Localization.Get("LID.NewsDialog.News.Title");
					break;
				case AdminMessage.Types.Category.FEATURE:
					_header.text = Localization.Get("LID.NewsDialog.Important.Title");
					break;
				default:
					throw new ArgumentOutOfRangeException("category", _currentCategory, null);
			}
		}
		
		private void SelectButton()
		{
			_mailButton.SetSelected(_currentCategory == AdminMessage.Types.Category.MESSAGE);
			_newsButton.SetSelected(_currentCategory == AdminMessage.Types.Category.NEWS);
			_importantButton.SetSelected(_currentCategory == AdminMessage.Types.Category.FEATURE);
		}

		public void OnMailsClick()
		{
			ShowOnCategory(AdminMessage.Types.Category.MESSAGE);
		}

		public void OnNewsClick()
		{
			ShowOnCategory(AdminMessage.Types.Category.NEWS);
		}

		public void OnImportantClick()
		{
			ShowOnCategory(AdminMessage.Types.Category.FEATURE);
		}
		
		
		
		/// <summary>
		/// Counts by IsValuable, not by WasRead.
		/// </summary>
		private static int GetValuableNewsFromCategory(List<INewsMessage> category)
		{
			return category.Count(item => item.IsValuable());
		}

		private List<INewsMessage> GetNewsByCategory(AdminMessage.Types.Category category)
		{
			List<INewsMessage> listToSearch;
			switch (category)
			{
				case AdminMessage.Types.Category.MESSAGE:
					listToSearch = _mails;
					break;
				case AdminMessage.Types.Category.NEWS:
					listToSearch = _news;
					break;
				case AdminMessage.Types.Category.FEATURE:
					listToSearch = _important;
					break;
				default:
					throw new ArgumentOutOfRangeException("category", category, null);
			}

			// FindAll builds a new list, so the stored list is not changed here.
			return listToSearch.FindAll(item => !item.IsExpired());
		}

		/// <summary>
		/// A click on the open row is ignored. Otherwise every row's flag is reset, and the
		/// matching row is opened, marked read and remembered.
		/// </summary>
		private void OnSelectNews(INewsMessage message)
		{
			if (_selectedMessage == message)
			{
				return;
			}

			for (var i = 0; i < _newsInCategory.childCount; ++i)
			{
				NewsItemView newsV = _newsInCategory.GetChild(i).GetComponent<NewsItemView>();
				
				var isSelected = message == newsV.GetState();
				newsV.SetSelected(isSelected);
				if (isSelected)
				{
					ShowOneMessageContent(newsV.GetState());
					newsV.Refresh();
					_selectedMessage = message;
				}
			}
		}

		/// <summary>
		/// An already claimed reward returns with no refresh or callback. After collecting,
		/// RefreshNews redraws the rows so the reward marker, shown only while unclaimed,
		/// disappears.
		/// </summary>
		private void ClaimReward(INewsMessage state)
		{
			if (state.RewardWasClaimed)
			{
				return;
			}

			state.CollectRewards();
			RefreshNews();

			if (_onNewsChanged != null)
			{
				_onNewsChanged();
			}
		}

		
		protected void Update()
		{
			// || short-circuits, so at most one list is pruned per frame and the rest on later
			// frames, each prune triggering its own refresh.
			var isExpired = RemoveExpired(_mails) || RemoveExpired(_news) || RemoveExpired(_important);

			if (isExpired)
			{
				RefreshExpired();
			}
		}

		private bool RemoveExpired(List<INewsMessage> list)
		{
			// Expired items are copied out first because removing from a List while Where
			// enumerates it would throw.
			var expired = list.Where(item => item.IsExpired()).ToList();
			if (expired.Count>0)
			{
				foreach (var message in expired)
				{
					list.Remove(message);
				}
				return true;
			}

			return false;
		}

		#region Base dialog
		public override bool ShouldCloseChat()
		{
			return true;
		}

		/// <summary>
		/// Clicks outside the dialog leave it open.
		/// </summary>
		public override bool ShouldBeClosedByClickOutside()
		{
			return false;
		}
		#endregion
	}
}
