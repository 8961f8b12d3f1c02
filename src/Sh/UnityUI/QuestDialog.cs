/*
 * Runs a quest window with a chapter-quest tab, a daily-quest tab and a social-feed tab, plus one
 * description panel that both quest tabs share for the selected quest's text, progress, reward
 * slots and claim button. Awake subscribes to quest manager events and OnDestroy removes them, and
 * each handler rebuilds only the tab that is showing. Selecting a list entry goes through
 * OnClickQuest, which stores the quest in _questInfo and fills the description panel and the two
 * reward slot lists. Claiming starts the PlayRewardAnimation coroutine, kept in _rewardAnimation.
 * While that field is set, the other refresh paths do nothing, and the coroutine itself clears the
 * field and rebuilds the list when it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Quests;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.Dialogs.Premium;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.ProgressBars;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Sh.Ad;
using Log = Sh.Utils.Log;

namespace Sh.UnityUI
{
	public class QuestDialog : BaseDialogWithResources
	{
		#region Inspector
		/// <summary>
		/// Inspector references for the chapter tab: title, chapter progress bar, chest image with
		/// an outline copy, and a scroll area whose QuestsContainer has a VerticalLayoutGroup child
		/// that the QuestTask rows are instantiated under.
		/// </summary>
		[Serializable]
		private struct ChapterQuestsListPage
		{
			public GameObject Page;
			public Text Title;
			public Text CompleteChapterLabel;
			public ValueProgressBar Progress;
			public Image ChestRewardImage;
			public Image ChestOutlineImage;
			public GameObject RewardFrame;
			public ScrollRect Scroll;
			public RectTransform QuestsContainer;
			public QuestTask QuestViewPrefab;
			public Text AllChaptersCompleteLabel;
		}
		/// <summary>
		/// Inspector references for the daily tab. The header switches between a progress layout
		/// and a claim-reward layout by reparenting CompleteDailyQuestsLabel under
		/// LabelParentProgress or LabelParentClaimReward.
		/// </summary>
		[Serializable]
		private struct DailyQuestListPage
		{
			public GameObject Page;
			public GameObject EmptyPage;
			public GameObject NotEmptyPage;
			public Text CompleteDailyQuestsLabel;
			public ValueProgressBar Progress;
			public Image ChestImage;
			public Image ChestOutlineImage;
			public Outline ChestOutline;
			public GameObject RewardsPanel;
			public Button ClaimPointsButton;
			public Timer RefreshTimer;
			public RectTransform RefreshTimerTooltipTransform;
			public RectTransform QuestsContainer;
			public QuestTask QuestViewPrefab;
			public ScrollRect Scroll;
			public GameObject CustomChestContent;
			public Animator ChestAnimation;
			public Image ScrollImage;
			public RectTransform LabelParentProgress;
			public RectTransform LabelParentClaimReward;

			/// <summary>
			/// Not serialized, so it never comes from the scene. Awake sets it true and the end of
			/// RefreshDailyQuestsInfo sets it false, so only the first build of the daily tab snaps
			/// the points bar instead of animating it.
			/// </summary>
			[NonSerialized]
			public bool IsShowFirstTime;
		}
		[Serializable]
		private struct AllChaptersCompletePage
		{
			public GameObject Page;
		}
		/// <summary>
		/// Being a struct, this is passed to QuestCompleteChapterAnimation.Begin as a copy, but its
		/// fields still refer to the same scene objects.
		/// </summary>
		[Serializable]
		public struct ChapterCompletePage
		{
			public GameObject Page;
			public Image ChestImage;
			public GameObject Label;
			public GameObject ChapterCompleteCheckmark;
		}
		/// <summary>
		/// One panel used by both quest tabs; OnClickQuest fills it for whichever quest is
		/// selected.
		/// </summary>
		[Serializable]
		private struct QuestDescriptionPage
		{
			public GameObject Page;
			public Text LongDescriptionLabel;
			public Text InProgressLabel;
			public Text CompleteProgressLabel;
			public Text CompleteLabel;
			public ValueProgressBar Progress;
			public RectTransform RewardsContainer;
			public Text RewardAvailableLabel;
			public Text RewardCollectedLabel;
			public Button ClaimRewardButton;
			public Button GoToTaskButton;
			public Button ShowVideoButton;
			public ScrollRect RewardScroll;
		}

		[SerializeField]
		private ChapterQuestsListPage _chapterQuestsListPage;
		[SerializeField]
		private ChapterCompletePage _chapterCompletePage;
		[SerializeField]
		private AllChaptersCompletePage _allChaptersCompletePage;
		[SerializeField]
		private DailyQuestListPage _dailyQuestListPage;
		[SerializeField]
		private QuestDescriptionPage _questDescriptionPage;

		[SerializeField]
		private FakeSocialNetworkView _fakeSocialNetwork;
		[SerializeField]
		private QuestPageControl _pageControl;
		#endregion

		public QuestDialog()
		{
		}

		public override void BaseInit(DialogsManager manager)
		{
			ShowResources();

			base.BaseInit(manager);
		}

		/// <summary>
		/// Every subscription made here has a matching removal in OnDestroy. ChangedEvent uses
		/// Add/Remove rather than C# event syntax. The daily page starts hidden, and the first-show
		/// flag makes its first progress fill immediate.
		/// </summary>
		private void Awake()
		{
			Game.Instance.Location.Quests.DailyQuests.OnQuestAdded += this.OnDailyQuestAdded;
			Game.Instance.Location.Quests.DailyQuests.OnQuestRemoved += this.OnDailyQuestRemoved;
			Game.Instance.Location.Quests.DailyQuests.OnQuestProgressChanged += this.OnDailyQuestProgressChanged;

			Game.Instance.Location.Quests.ChapterQuests.OnQuestProgressChanged += this.OnChapterQuestProgressChanged;
			Game.Instance.Location.Quests.ChapterQuests.OnQuestAdded += this.OnChapterQuestAdded;

			Game.Instance.Location.Quests.ChangedEvent.Add(this.OnQuestsChanged);
			AdQuestStatistics.Instance.OnDialogOpened();

			_dailyQuestListPage.Page.SetActive(false);
			_dailyQuestListPage.IsShowFirstTime = true;
		}

		protected override void OnDestroy()
		{
			// If the game instance is already gone when this dialog is destroyed, the
			// unsubscription is skipped and only the base cleanup runs.
			if (Game.Instance != null)
			{
				Game.Instance.Location.Quests.DailyQuests.OnQuestAdded -= this.OnDailyQuestAdded;
				Game.Instance.Location.Quests.DailyQuests.OnQuestRemoved -= this.OnDailyQuestRemoved;
				Game.Instance.Location.Quests.DailyQuests.OnQuestProgressChanged -= this.OnDailyQuestProgressChanged;

				Game.Instance.Location.Quests.ChapterQuests.OnQuestProgressChanged -= this.OnChapterQuestProgressChanged;
				Game.Instance.Location.Quests.ChapterQuests.OnQuestAdded -= this.OnChapterQuestAdded;

				Game.Instance.Location.Quests.ChangedEvent.Remove(this.OnQuestsChanged);
			}
			base.OnDestroy();
		}

		protected void OnEnable()
		{
			// Re-enabling the dialog rebuilds the daily tab only; the chapter tab keeps whatever
			// it showed before.
			if (this.GetCurrentQuestPageType() == QuestPageType.DailyQuestPage)
			{
				RefreshDailyQuestsInfo();
			}
		}

		private void OnDailyQuestProgressChanged(QuestEntry questEntry)
		{
			// Each quest event handler returns early while a reward animation runs. The coroutine
			// rebuilds the list itself when it ends, and an earlier rebuild would destroy the
			// QuestTask rows and reward slots it is still animating.
			if (_rewardAnimation != null || questEntry == null || GetCurrentQuestPageType() != QuestPageType.DailyQuestPage)
			{
				return;
			}
			// Only redraws the description panel when the changed quest is the one currently
			// selected.
			if (_questInfo.GetQuest().Id == questEntry.Id)
			{
				OnClickQuest(_questInfo);
			}
		}

		private void OnDailyQuestAdded(QuestEntry questEntry)
		{
			if (_rewardAnimation != null || questEntry == null || GetCurrentQuestPageType() != QuestPageType.DailyQuestPage)
			{
				return;
			}
			RefreshDailyQuestsInfo();
			// The rebuild above selects the first quest in the list; this call then moves the
			// selection to the quest that was just added.
			OnClickQuest(DailyQuestInfo.Create(questEntry));
		}

		private void OnDailyQuestRemoved()
		{
			if (_rewardAnimation != null || GetCurrentQuestPageType() != QuestPageType.DailyQuestPage)
			{
				return;
			}
			RefreshDailyQuestsInfo();
		}

		private void OnChapterQuestProgressChanged(QuestEntry questEntry)
		{
			if (_rewardAnimation != null || questEntry == null || GetCurrentQuestPageType() != QuestPageType.ChapterQuestPage)
			{
				return;
			}
			// Keeps the current selection if its quest Id is still in the chapter manager's list.
			// Otherwise it falls back to the default chapter selection.
			if (_questInfo != null && _questInfo.GetQuest() != null && Game.Instance.Location.Quests.ChapterQuests.QuestEntryList.Any(x => x.Id == _questInfo.GetQuest().Id))
			{
				RefreshChapterInfo((ChapterQuestInfo)_questInfo);
				return;
			}
			RefreshChapterInfo(ChapterQuestInfo.CreateDefault());
		}

		private void OnChapterQuestAdded(QuestEntry questEntry)
		{
			if (_rewardAnimation != null || questEntry == null || GetCurrentQuestPageType() != QuestPageType.ChapterQuestPage)
			{
				return;
			}
			RefreshChapterInfo(ChapterQuestInfo.CreateWithQuestEntry(questEntry));
		}

		private void OnQuestsChanged()
		{
			// Tab counters are updated even during a reward animation; only the list rebuild waits
			// for it.
			_pageControl.UpdateCounters();
			if (_rewardAnimation != null)
			{
				return;
			}
			if (_pageControl.GetCurrentPageType() != QuestPageType.DailyQuestPage)
			{
				return;
			}
			RefreshDailyQuestsInfo();
		}

		private QuestPageType GetCurrentQuestPageType()
		{
			return _pageControl.GetCurrentPageType();
		}

		/// <summary>
		/// Run by PlayRewardAnimation through yield return after a chapter claim. When the next
		/// quest exists it only stores it and ends at once, leaving the normal refresh to the
		/// caller. When the chapter has no quest left, it clears the list, shows the
		/// chapter-complete page and waits frame by frame until the chest animation reports
		/// completion.
		/// </summary>
		private IEnumerator RefreshChapterInfoAfterAnimation(ChapterQuestInfo questInfo)
		{
			_questInfo = questInfo;

			if (questInfo.GetQuest() != null)
			{
				yield break;
			}

			VerticalLayoutGroup layout = _chapterQuestsListPage.QuestsContainer.GetComponentInChildren<VerticalLayoutGroup>();
			layout.transform.DestroyChildren();

			_questDescriptionPage.Page.SetActive(false);

			_chapterCompletePage.Page.SetActive(true);
			_chapterCompletePage.ChapterCompleteCheckmark.SetActive(true);

			// Applies pending layout of the newly activated page before the chest sprite is
			// resized and the animation starts.
			Canvas.ForceUpdateCanvases();

			_chapterCompletePage.ChestImage.sprite = Game.Instance.Location.Quests.ChapterQuests.GetChapterRewardSprite();
			_chapterCompletePage.ChestImage.SetNativeSize();
			_chapterCompletePage.Label.SetActive(true);

			// The list's chest and its outline are hidden once the animation has been given the
			// list chest image as its source.
			var anim = QuestCompleteChapterAnimation.Begin(_chapterCompletePage, _chapterQuestsListPage.ChestRewardImage, _chapterCompletePage.ChestImage);
			_chapterQuestsListPage.ChestOutlineImage.gameObject.SetActive(false);
			_chapterQuestsListPage.ChestRewardImage.gameObject.SetActive(false);

			// At least one frame passes before the completion check, even when the animation is
			// null or already complete.
			yield return null;
			while (anim != null && !anim.IsComplete())
			{
				yield return null;
			}
		}

		/// <summary>
		/// Resets the list scroll to the top, stores the selection and rebuilds the list through
		/// the parameterless overload, then shows one of three states. No chapter means every
		/// chapter is done. A chapter with no quest means the chapter reward is waiting. Otherwise
		/// the quest is shown in the description panel.
		/// </summary>
		private void RefreshChapterInfo(ChapterQuestInfo questInfo)
		{
			_chapterQuestsListPage.Scroll.verticalNormalizedPosition = 1;

			_questInfo = questInfo;
			RefreshChapterInfo();

			if (questInfo.GetChapter() == null)
			{
				_questDescriptionPage.Page.SetActive(false);
				_questDescriptionPage.Page.SetActive(false);
				_allChaptersCompletePage.Page.SetActive(true);
				_chapterQuestsListPage.RewardFrame.SetActive(false);
				_chapterQuestsListPage.AllChaptersCompleteLabel.gameObject.SetActive(true);
			}
			else if (questInfo.GetQuest() == null)
			{
				_chapterCompletePage.Page.SetActive(true);
				_chapterCompletePage.ChapterCompleteCheckmark.SetActive(true);

				Canvas.ForceUpdateCanvases();
				_questDescriptionPage.Page.SetActive(false);
				_chapterQuestsListPage.RewardFrame.SetActive(true);
				_chapterCompletePage.ChestImage.sprite = Game.Instance.Location.Quests.ChapterQuests.GetChapterRewardSprite();
				_chapterCompletePage.ChestImage.SetNativeSize();
				_chapterCompletePage.ChestImage.gameObject.SetActive(true);
				_chapterCompletePage.Label.SetActive(true);
			}
			else
			{
				// Cleared before OnClickQuest, which stores the quest again after filling the
				// panel when no reward animation is running.
				_questInfo = null;
				_chapterCompletePage.Page.SetActive(false);
				_chapterCompletePage.ChapterCompleteCheckmark.SetActive(false);
				_chapterQuestsListPage.RewardFrame.SetActive(true);
				OnClickQuest(questInfo);
			}
		}

		private void SetChapterProgress(int max, int current)
		{
			_chapterQuestsListPage.Progress.SetProgress(max, current);
		}

		/// <summary>
		/// Scrolls by setting the container's anchoredPosition directly. It measures the vertical
		/// distance between the container's position and the matching task's position in the scroll
		/// rect's space, subtracts half the task height, and clamps the result to the scrollable
		/// range.
		/// </summary>
		public void ScrollTo(QuestTask questTask, QuestPageType questPageType)
		{
			if (questTask == null || (questPageType != QuestPageType.ChapterQuestPage && questPageType != QuestPageType.DailyQuestPage))
			{
				return;
			}
			ScrollRect scrollRect;
			RectTransform questsContainer;
			switch (questPageType)
			{
			case QuestPageType.ChapterQuestPage:
				scrollRect = _chapterQuestsListPage.Scroll;
				questsContainer = _chapterQuestsListPage.QuestsContainer;
				break;
			case QuestPageType.DailyQuestPage:
				scrollRect = _dailyQuestListPage.Scroll;
				questsContainer = _dailyQuestListPage.QuestsContainer;
				break;
			default:
				Log.Logger.Error("QuestDialog.ScrollTo wrong page type " + questPageType);
				return;
			}

			// A container height under 20 is treated as layout not yet built, for example right
			// after the rows were instantiated, so the scroll rect is rebuilt before any heights
			// are read.
			if (questsContainer.rect.height < 20f)
			{
				scrollRect.GetComponent<RectTransform>().ForceRebuild();
			}

			// When the content fits inside the viewport there is nothing to scroll.
			if (scrollRect.viewport.rect.height >= questsContainer.rect.height)
			{
				return;
			}
			QuestTask[] tasks = scrollRect.GetComponentsInChildren<QuestTask>();
			foreach (QuestTask childTask in tasks)
			{
				// Rows are matched by quest Id rather than by reference, so a QuestTask from the
				// same list or an equal quest info both work.
				if (childTask.QuestInfo.GetQuest().Id != questTask.QuestInfo.GetQuest().Id)
				{
					continue;
				}
				Vector2 prizeCorrection = new Vector2(0f, childTask.GetComponent<RectTransform>().rect.height * 0.5f);

                Vector2 targetQuestPosition = scrollRect.transform.InverseTransformPoint(questsContainer.position) -
					scrollRect.transform.InverseTransformPoint(childTask.transform.position) - (Vector3)prizeCorrection;

				float minPos = 0f;
				// Worked example: with a container 1000 tall and a viewport 400 tall, a task whose
				// pivot lies 700 below the container and whose height is 100 gives 700 − 50 = 650.
				// That value is clamped to 1000 − 400 = 600.
				float maxPos = questsContainer.rect.height - scrollRect.viewport.rect.height;

				// Only the vertical position changes; the container keeps its current horizontal
				// offset.
				targetQuestPosition.x = questsContainer.anchoredPosition.x;
				targetQuestPosition.y = Mathf.Clamp(targetQuestPosition.y, minPos, maxPos);

				questsContainer.anchoredPosition = targetQuestPosition;
				break;
			}
		}

		/// <summary>
		/// Rebuilds the chapter header and list from the stored _questInfo, which must be set
		/// because it is dereferenced throughout. It does nothing while a reward animation runs.
		/// After the rebuild it scrolls to the first row whose reward is Available.
		/// </summary>
		public void RefreshChapterInfo()
		{
            if (_rewardAnimation != null)
            {
                return;
            }

			ChapterQuestManager chapterQuestManager = Game.Instance.Location.Quests.ChapterQuests;

			// With no chapter on the selection (all chapters done), the title falls back to the
			// manager's current chapter Id.
			_chapterQuestsListPage.Title.text = Localization.Get(
				"LID.Quest.Chapter.Title",
				_questInfo.GetChapter() == null ? Game.Instance.Location.Quests.ChapterQuests.GetCurrentChapter().Id : _questInfo.GetChapter().Id
			);

			_chapterQuestsListPage.CompleteChapterLabel.gameObject.SetActive(_questInfo.GetChapter() != null);
			// While the chapter still has quests, the label shows the progress text centered; with
			// an empty list it shows the completion text left-aligned.
			if (chapterQuestManager.QuestEntryList.Count > 0)
			{
				_chapterQuestsListPage.CompleteChapterLabel.alignment = TextAnchor.MiddleCenter;
				_chapterQuestsListPage.CompleteChapterLabel.text = Localization.Get("LID.Quest.Chapter.Progress.Descr");
			}
			else
			{
				_chapterQuestsListPage.CompleteChapterLabel.alignment = TextAnchor.MiddleLeft;
				_chapterQuestsListPage.CompleteChapterLabel.text = Localization.Get("LID.Quest.Chapter.Complete.Descr");
			}

			_chapterQuestsListPage.Progress.gameObject.SetActive(_questInfo.GetChapter() != null);
			if (_rewardAnimation == null && _questInfo.GetChapter() != null)
			{
				int completedQuestsCount = chapterQuestManager.GetCompletedQuestCount(_questInfo.GetChapter());
				int totalQuestsCount = chapterQuestManager.GetTotalQuestCount(_questInfo.GetChapter());
				SetChapterProgress(totalQuestsCount, completedQuestsCount);
			}

			// The chest sprite is requested only when the selection has a chapter; with no sprite,
			// the chest and its outline are hidden.
			Sprite rewardSprite = _questInfo.GetChapter() == null ? null : chapterQuestManager.GetChapterRewardSprite();
			_chapterQuestsListPage.ChestRewardImage.gameObject.SetActive(rewardSprite != null);
			_chapterQuestsListPage.ChestOutlineImage.gameObject.SetActive(rewardSprite != null);
			if (rewardSprite != null)
			{
				_chapterQuestsListPage.ChestRewardImage.sprite = rewardSprite;
				_chapterQuestsListPage.ChestRewardImage.SetNativeSize();
				_chapterQuestsListPage.ChestOutlineImage.sprite = rewardSprite;
				_chapterQuestsListPage.ChestOutlineImage.SetNativeSize();
			}

			VerticalLayoutGroup layout = _chapterQuestsListPage.QuestsContainer.GetComponentInChildren<VerticalLayoutGroup>();
			layout.transform.DestroyChildren();
			QuestTask selectedTask = null;
			// The rows follow the manager's sorted order, and the first row whose reward is
			// Available becomes the scroll target.
			foreach (IQuestInfo questInfo in chapterQuestManager.GetSortedQuestInfoList(false))
			{
				RewardCollectState state = Game.Instance.Location.Quests.GetRewardCollectState(questInfo);
				QuestTask questTask = UnityEngine.Object.Instantiate(_chapterQuestsListPage.QuestViewPrefab, layout.transform, false);
				questTask.Init(questInfo, OnClickQuest, state);
				if (selectedTask == null && state == RewardCollectState.Available)
				{
					selectedTask = questTask;
				}
			}
			// ScrollTo returns at once on a null task, so with nothing to claim the scroll stays
			// where it was.
			ScrollTo(selectedTask, QuestPageType.ChapterQuestPage);
			Canvas.ForceUpdateCanvases();
		}

		/// <summary>
		/// Rebuilds the daily tab: destroys and re-creates the rows, selects the first quest,
		/// resets the scroll to the top, switches the header between progress and claim mode, sets
		/// the chest and the refresh timer, and finally clears the first-show flag.
		/// </summary>
		private void RefreshDailyQuestsInfo()
		{
			// This is a copy of the struct. Its object references work the same as the field's,
			// but any write to IsShowFirstTime must go through _dailyQuestListPage, as the last
			// line does.
			DailyQuestListPage page = _dailyQuestListPage;

			VerticalLayoutGroup layout = page.QuestsContainer.GetComponentInChildren<VerticalLayoutGroup>();
			layout.transform.DestroyChildren();

			DailyQuestManager manager = Game.Instance.Location.Quests.DailyQuests;

			IList<IQuestInfo> quests = manager.GetSortedQuestInfoList();

			foreach (IQuestInfo questInfo in quests)
			{
				QuestTask questTask = UnityEngine.Object.Instantiate(page.QuestViewPrefab, layout.transform, false);
				questTask.Init(questInfo, OnClickQuest, Game.Instance.Location.Quests.GetRewardCollectState(questInfo));
			}

            // The empty page is hidden first and turned on again at the end when there are no
            // quests; the non-empty page stays active in both cases.
            page.EmptyPage.gameObject.SetActive(false);
            page.NotEmptyPage.gameObject.SetActive(true);

            if (quests.Count > 0)
            {
                // Every rebuild moves the selection back to the first quest in sorted order.
                // Callers that need another quest, such as OnDailyQuestAdded and
                // SelectDailyQuests, call OnClickQuest again afterwards.
                OnClickQuest(quests[0]);
            }
            else
            {
                _questDescriptionPage.Page.SetActive(false);
            }

			page.Scroll.verticalNormalizedPosition = 1;

			// Below the maximum, the bar is shown and the chest is drawn at half scale with an
			// outline distance of 6. At or above the maximum, the claim button replaces the bar,
			// the chest is drawn at full scale with distance 3, and it twitches.
			if (manager.GetCurrentPoints() < manager.GetMaxPoints())
			{
				_dailyQuestListPage.Progress.gameObject.SetActive(true);
				_dailyQuestListPage.ClaimPointsButton.gameObject.SetActive(false);
				_dailyQuestListPage.CompleteDailyQuestsLabel.transform.SetParent(_dailyQuestListPage.LabelParentProgress, false);
				_dailyQuestListPage.CompleteDailyQuestsLabel.text = Localization.Get("LID.Quest.Daily.RewardDescription");
				_dailyQuestListPage.ChestImage.transform.localScale = _dailyQuestListPage.ChestOutlineImage.transform.localScale = Vector3.one * .5f;
				_dailyQuestListPage.ChestOutline.effectDistance = new Vector2(6, -6);
				SetChestJump(false);
			}
			else
			{
				_dailyQuestListPage.Progress.gameObject.SetActive(false);
				_dailyQuestListPage.ClaimPointsButton.gameObject.SetActive(true);
				_dailyQuestListPage.CompleteDailyQuestsLabel.transform.SetParent(_dailyQuestListPage.LabelParentClaimReward, false);
				_dailyQuestListPage.CompleteDailyQuestsLabel.text = Localization.Get("LID.Quest.Daily.RewardCompleteDescription");
				_dailyQuestListPage.ChestImage.transform.localScale = _dailyQuestListPage.ChestOutlineImage.transform.localScale = Vector3.one;
				_dailyQuestListPage.ChestOutline.effectDistance = new Vector2(3, -3);
				SetChestJump(true);
			}
			RefreshDailyQuestsProgress();

			Chest chestReward = manager.GetCurrentChestReward();
			if (chestReward != null)
			{
				_dailyQuestListPage.RewardsPanel.SetActive(true);
				_dailyQuestListPage.ChestImage.sprite = chestReward.GetIcon();
				_dailyQuestListPage.ChestImage.SetNativeSize();
				_dailyQuestListPage.ChestOutlineImage.sprite = chestReward.GetIcon();
				_dailyQuestListPage.ChestOutlineImage.SetNativeSize();
			}
			else
			{
				_dailyQuestListPage.RewardsPanel.SetActive(false);
			}
			// The timer receives the seconds left until the server refresh time.
			_dailyQuestListPage.RefreshTimer.Init(manager.GetRefreshTime() - GameTime.ServerTime, time => DateUtils.FormatSeconds(time, 2));

			if (quests.Count == 0)
			{
				page.EmptyPage.gameObject.SetActive(true);
			}

			_dailyQuestListPage.IsShowFirstTime = false;
		}

		/// <summary>
		/// Clamps the current points into 0..max, so 130 of 100 shows as 100/100. The bar snaps on
		/// the first show of the tab and otherwise animates over 1.5 seconds.
		/// </summary>
		private void RefreshDailyQuestsProgress()
		{
			DailyQuestManager manager = Game.Instance.Location.Quests.DailyQuests;
			int maxPoints = manager.GetMaxPoints();
			int currentPoints = Mathf.Clamp(manager.GetCurrentPoints(), 0, manager.GetMaxPoints());

			_dailyQuestListPage.Progress.SetTextFormat(ValueProgressBar.ProgressTextFormat.CurrentAndMax);
			if (_dailyQuestListPage.IsShowFirstTime)
			{
				_dailyQuestListPage.Progress.SetProgress(maxPoints, currentPoints);
			}
			else
			{
				_dailyQuestListPage.Progress.SetProgressAnimated(maxPoints, currentPoints, 1.5f);
			}
		}

		public void OnClickNavigation()
		{
			Game.Instance.Location.Quests.Navigate(_questInfo);
		}

		#region User Interaction handlers

		/// <summary>
		/// When the server currently blocks video watching, the server's explanation is shown
		/// instead. Otherwise a video is requested for the quest placement from data, and no result
		/// is handled here.
		/// </summary>
		public void OnClickShowAdVideo()
		{
			if (!Main.Instance.Session.ServerStop.CanWatchVideo())
			{
				Main.Instance.GuiManager.ShowMessage(Main.Instance.Session.ServerStop.GetStopWatchingVideoDescription());
				return;
			}

			string adPlacement = DataHelper.Quests.GetAdQuestPlacement();
			AdPiligrimIronSourceVideoManager.Instance.Show(adPlacement);
		}

		/// <summary>
		/// Used both for a direct claim and as the yes/no dialog callback; false (the player said
		/// no) does nothing. Setting _rewardAnimation before ClaimReward means quest events raised
		/// by the claim are ignored by the handlers above. Starting the coroutine also runs its
		/// first part, up to the first yield, at once.
		/// </summary>
		private void CompleteClaimReward(bool result)
		{
			if (!result)
			{
				return;
			}
			TryStopAvailableRewardAnimation();

			_rewardAnimation = this.PlayRewardAnimation(GetSuitableQuestTask(_questInfo));
			StartCoroutine(_rewardAnimation);

			// The chapter bar animation runs before ClaimReward and adds one to the completed
			// count itself, so that count includes the quest being claimed.
			if (_questInfo as ChapterQuestInfo != null)
			{
				PlayChapterProgressAnimation();
			}

			Game.Instance.Location.Quests.ClaimReward(_questInfo);

			_pageControl.UpdateCounters();
		}

		public void OnClickClaimReward()
		{
			// A claim still waiting for the server only shows a red notice.
			if (Game.Instance.Location.Quests.GetRewardCollectState(_questInfo) == RewardCollectState.WaitForResponse)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Quest.WaitForServerResonse"), Color.red);
				return;
			}

			if (Game.Instance.Location.Quests.GetRewardCollectState(_questInfo) != RewardCollectState.Available)
			{
				return;
			}
			// If the rewards fit into storage, the claim happens at once after scrolling the row
			// into view. Otherwise the player confirms an overflow warning and the answer goes to
			// CompleteClaimReward.
			if (RewardsManager.EnoughCapacity(Game.Instance.Location.Quests.GetRewardList(_questInfo)))
			{
				ScrollTo(GetSuitableQuestTask(_questInfo), this.GetCurrentQuestPageType());
				this.CompleteClaimReward(true);
			}
			else
			{
				SimpleDialog confirmationDialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
				confirmationDialog.InitYesNoDialog(
					Localization.Get("LID.Attention"), 
					Localization.Get("LID.Quest.Resources.Overflow"),
					Localization.Get("LID.Yes"), 
					Localization.Get("LID.No")
				);
				confirmationDialog.OnYesNo += CompleteClaimReward;
			}
		}

		/// <summary>
		/// Claims the chapter chest only when a chapter is current, its quest list is empty and no
		/// reward animation runs. If no chapter is current after the claim, the tab is rebuilt,
		/// which shows the all-chapters-complete state.
		/// </summary>
		public void OnClickClaimChapterReward()
		{
			ChapterQuestManager chapterManager = Game.Instance.Location.Quests.ChapterQuests;
			if (chapterManager.CurrentChapter == null || chapterManager.QuestEntryList.Count != 0 || _rewardAnimation != null)
			{
				return;
			}
			chapterManager.ClaimChapterReward();

			_pageControl.UpdateCounters();

			_chapterCompletePage.Page.SetActive(false);
			_chapterCompletePage.ChapterCompleteCheckmark.SetActive(false);
			if (chapterManager.CurrentChapter == null)
			{
				OnSelectChapterQuests();
			}
		}

		public void OnClickClaimDailyQuestRewards()
		{
			// Only acts in the player's own normal location. The list is rebuilt before the points
			// are claimed.
			if (Game.IsOurNormalLocation())
			{
				RefreshDailyQuestsInfo();
				Game.Instance.Location.Quests.DailyQuests.ClaimCurrentPoints();
			}
		}

		/// <summary>
		/// Claim sequence. It locks the claim button, plays reward effects from each slot and fades
		/// the slots from alpha 1 to 0.5 over 0.5 seconds. For example, 0.25 seconds in gives t =
		/// 0.5 and alpha 0.75. Premium slots get a second pass when the feature is on. It then
		/// swaps the button for the complete label, plays the row's next-quest animation and
		/// rebuilds the tab.
		/// </summary>
		private IEnumerator PlayRewardAnimation(QuestTask questTask)
		{
			_questDescriptionPage.ClaimRewardButton.transform.localScale = Vector3.one;
			_questDescriptionPage.ClaimRewardButton.interactable = false;
			foreach (BaseRewardSlot slot in _currentQuestRewardSlotList)
			{
				RewardsManager.PlayEffectsOnGui(slot.gameObject, slot.GetAllRewards(), gameObject);
				if (slot is DailyQuestPointsRewardSlot)
				{
					// Daily-points slots also launch a sprite that flies toward the daily scroll
					// image.
					StartDailyQuestClaimAnimation(slot.transform.position);
				}
			}

			const float animationDuration = 0.5f;
			float currentDuration = animationDuration;
			while (currentDuration >= 0)
			{
				float t = 1f - currentDuration / animationDuration;

				foreach (BaseRewardSlot slot in _currentQuestRewardSlotList)
				{
					slot.SetAnimationAlpha(Mathf.Lerp(1f, 0.5f, t));
				}
				currentDuration -= Time.deltaTime;
				yield return null;
			}

			yield return new WaitForSeconds(0.1f);

            if (Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.ADDITIONAL_DAILY_QUEST_REWARDS))
            {
                foreach (BaseRewardSlot slot in _currentQuestPremiumRewardSlotList)
                {
                    RewardsManager.PlayEffectsOnGui(slot.gameObject, slot.GetAllRewards(), gameObject);
                    if (slot is DailyQuestPointsRewardSlot)
                    {
                        StartDailyQuestClaimAnimation(slot.transform.position);
                    }
                }

                currentDuration = animationDuration;
                while (currentDuration >= 0)
                {
                    float t = 1f - currentDuration / animationDuration;

                    foreach (BaseRewardSlot slot in _currentQuestPremiumRewardSlotList)
                    {
                        slot.SetAnimationAlpha(Mathf.Lerp(1f, 0.5f, t));
                    }
                    currentDuration -= Time.deltaTime;
                    yield return null;
                }
            }

			_questDescriptionPage.ClaimRewardButton.gameObject.SetActive(false);
			_questDescriptionPage.CompleteLabel.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.1f);
			if (GetCurrentQuestPageType() == QuestPageType.DailyQuestPage)
			{
				DailyQuestManager quests = Game.Instance.Location.Quests.DailyQuests;
				// When this claim fills the daily points, the bar update is held back with pauses
				// around it, so it runs after the slot effects.
				if (quests.GetCurrentPoints() >= quests.GetMaxPoints())
				{
					yield return new WaitForSeconds(0.9f);
					RefreshDailyQuestsProgress();
					yield return new WaitForSeconds(0.6f);
				}

			}

			if (questTask != null)
			{
				yield return questTask.PlayNextQuestTaskAnimation();
			}

			if (GetCurrentQuestPageType() == QuestPageType.DailyQuestPage)
			{
				// Cleared before the rebuild because RefreshDailyQuestsInfo calls OnClickQuest,
				// which would otherwise see a running animation and stop this coroutine.
				_rewardAnimation = null;
				RefreshDailyQuestsInfo();
			}
			else
			{
				// The next chapter selection is derived from the animated row's quest; with no row
				// it comes from null.
				ChapterQuestInfo questInfo = questTask == null ? null : questTask.QuestInfo as ChapterQuestInfo;
				ChapterQuestInfo nextQuestInfo = ChapterQuestInfo.CreateNextDefaultQuestInfo(questInfo);
				yield return RefreshChapterInfoAfterAnimation(nextQuestInfo);
				// Cleared only after the chapter-complete wait, so quest events raised during that
				// wait are still ignored, and before RefreshChapterInfo, whose list rebuild
				// returns early while the field is set.
				_rewardAnimation = null;
				RefreshChapterInfo(nextQuestInfo);
			}
		}

		/// <summary>
		/// Example: with 3 of 5 quests done, the bar animates to 4 of 5 over 0.5 seconds.
		/// </summary>
		private void PlayChapterProgressAnimation()
		{
			ChapterQuestManager chapterManager = Game.Instance.Location.Quests.ChapterQuests;
			int totalQuestCount = chapterManager.GetTotalQuestCount(_questInfo.GetChapter());
			int progress = chapterManager.GetCompletedQuestCount(_questInfo.GetChapter()) + 1;

			_chapterQuestsListPage.Progress.SetProgressAnimated(totalQuestCount, progress, 0.5f);
		}

		/// <summary>
		/// In the current tab's list, highlights the row with the same quest Id, deselects every
		/// other row and sets the prize state on the matching row only.
		/// </summary>
		private void SetActiveQuest(IQuestInfo questInfo, RewardCollectState state)
		{
			VerticalLayoutGroup layout = this.GetCurrentQuestPageType() != QuestPageType.DailyQuestPage ? _chapterQuestsListPage.QuestsContainer.GetComponentInChildren<VerticalLayoutGroup>() : _dailyQuestListPage.QuestsContainer.GetComponentInChildren<VerticalLayoutGroup>();
			for (int i = 0; i < layout.transform.childCount; i++)
			{
				QuestTask questTask = layout.transform.GetChild(i).gameObject.GetComponent<QuestTask>();
				if (questTask == null)
				{
					continue;
				}
				questTask.SwitchSelected(questTask.QuestInfo.GetQuest().Id == questInfo.GetQuest().Id);
				if (questTask.QuestInfo.GetQuest().Id == questInfo.GetQuest().Id)
				{
					questTask.SetPrizeClaimState(state);
				}
			}
		}

		/// <summary>
		/// Returns the first row in the current tab's list with the same quest Id, or null when
		/// none matches.
		/// </summary>
		private QuestTask GetSuitableQuestTask(IQuestInfo questInfo)
		{
			VerticalLayoutGroup layout = this.GetCurrentQuestPageType() != QuestPageType.DailyQuestPage ? _chapterQuestsListPage.QuestsContainer.GetComponentInChildren<VerticalLayoutGroup>() : _dailyQuestListPage.QuestsContainer.GetComponentInChildren<VerticalLayoutGroup>();
			for (int i = 0; i < layout.transform.childCount; i++)
			{
				QuestTask questTask = layout.transform.GetChild(i).gameObject.GetComponent<QuestTask>();
				if (questTask == null || questTask.QuestInfo.GetQuest().Id != questInfo.GetQuest().Id)
				{
					continue;
				}
				return questTask;
			}
			return null;
		}

		/// <summary>
		/// Disables the claim button object and makes it clickable again; OnClickQuest enables it
		/// again only for an Available reward.
		/// </summary>
		private void TryStopAvailableRewardAnimation()
		{
			_questDescriptionPage.ClaimRewardButton.gameObject.Disable();
			_questDescriptionPage.ClaimRewardButton.interactable = true;
		}

		/// <summary>
		/// Stops a running reward coroutine and clears the field, which lets the refresh paths run
		/// again.
		/// </summary>
		private void TryStopRewardAnimation()
		{
			if (_rewardAnimation == null)
			{
				return;
			}
			StopCoroutine(_rewardAnimation);
			_rewardAnimation = null;
			_questDescriptionPage.ClaimRewardButton.transform.localScale = Vector3.one;
			_questDescriptionPage.ClaimRewardButton.interactable = false;
		}

		/// <summary>
		/// Row click callback, also called by the event handlers. A click during a reward animation
		/// cancels it and rebuilds the tab. For a chapter quest, the rebuild keeps the clicked
		/// quest unless its reward is already collected, in which case it moves to the next default
		/// quest. A quest info with no quest hides the panel.
		/// </summary>
		public void OnClickQuest(IQuestInfo questInfo)
		{
			this.HideTooltip();
			if (_rewardAnimation != null)
			{
				TryStopRewardAnimation();
				ChapterQuestInfo chapterInfo = questInfo as ChapterQuestInfo;
				if (chapterInfo != null)
				{
					RefreshChapterInfo(Game.Instance.Location.Quests.GetRewardCollectState(chapterInfo) != RewardCollectState.Collected ? chapterInfo : ChapterQuestInfo.CreateNextDefaultQuestInfo(chapterInfo));
				}
				else
				{
					RefreshDailyQuestsInfo();
				}
				return;
			}
			if (questInfo.GetQuest() == null)
			{
				_questDescriptionPage.Page.SetActive(false);
				return;
			}
			TryStopAvailableRewardAnimation();
			_questDescriptionPage.Page.SetActive(true);

			RewardCollectState state = Game.Instance.Location.Quests.GetRewardCollectState(questInfo);
			SetActiveQuest(questInfo, state);

			_questInfo = questInfo;

			// The long description key is the task's description key plus ".Descr".
			_questDescriptionPage.LongDescriptionLabel.text = Localization.Get(questInfo.GetQuest().Task.Description + ".Descr");

			int progress = Game.Instance.Location.Quests.GetProgress(questInfo);
			int limit = Game.Instance.Location.Quests.GetLimit(questInfo);

			_questDescriptionPage.Progress.SetProgress(limit, progress);

			_questDescriptionPage.RewardsContainer.DestroyChildren();

            // Both slot lists always hold exactly the slots now in the panel, because
            // PlayRewardAnimation iterates them.
            _currentQuestRewardSlotList.Clear();
            _currentQuestPremiumRewardSlotList.Clear();

            // The second argument tells the generator whether the quest has left InProgress. Each
            // slot gets a fixed 160×160 layout size.
            foreach (BaseRewardSlot slot in RewardSlotGenerator.CreateRewards(Game.Instance.Location.Quests.GetRewardList(questInfo), state != RewardCollectState.InProgress))
			{
				slot.InitQuestState(state);

				LayoutElement layoutElement = slot.gameObject.AddComponent<LayoutElement>();

                layoutElement.preferredWidth = 160f;
                layoutElement.preferredHeight = 160f;

				slot.transform.SetParent(_questDescriptionPage.RewardsContainer, false);

                _currentQuestRewardSlotList.Add(slot);
			}

            // Premium rewards are added only when premium info should be shown and the quest has
            // any. They go into their own list and open a tooltip when clicked.
            if (DataHelper.PremiumAccountHelper.IsShowPremiumInfo())
            {
            	IList<Reward> premiumRewards = Game.Instance.Location.Quests.GetAdditionalRewardList(questInfo);
                if (premiumRewards != null && premiumRewards.Count > 0)
                {
                    bool hasAdditionalRewardFeature = Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.ADDITIONAL_DAILY_QUEST_REWARDS);

					List<BaseRewardSlot> premiumRewardSlots = RewardSlotGenerator.CreatePremiumRewards(premiumRewards, state != RewardCollectState.InProgress, hasAdditionalRewardFeature);

					foreach (BaseRewardSlot slot in premiumRewardSlots)
					{
						slot.InitQuestState(state);

						LayoutElement layoutElement = slot.gameObject.AddComponent<LayoutElement>();

						layoutElement.preferredWidth = 160f;
                        layoutElement.preferredHeight = 160f;

						slot.transform.SetParent(_questDescriptionPage.RewardsContainer, false);

                        _currentQuestPremiumRewardSlotList.Add(slot);

                        slot.CustomClickHandler += PremiumRewardSlotClickHandler;
					}
                }
            }
			// Rewards start centered. Scrolling is enabled only above two slots in total, so two
			// regular slots plus one premium slot make three and enable it.
			_questDescriptionPage.RewardScroll.horizontalNormalizedPosition = 0.5f;
			_questDescriptionPage.RewardScroll.enabled = _currentQuestRewardSlotList.Count + _currentQuestPremiumRewardSlotList.Count > 2;

			_questDescriptionPage.RewardCollectedLabel.gameObject.SetActive(state == RewardCollectState.Collected);
			_questDescriptionPage.RewardAvailableLabel.gameObject.SetActive(state != RewardCollectState.Collected);
			// The button also stays visible and clickable while waiting for the server, but
			// desaturated; a click then shows the wait notice in OnClickClaimReward.
			_questDescriptionPage.ClaimRewardButton.gameObject.SetActive(state == RewardCollectState.Available || state == RewardCollectState.WaitForResponse);

			bool isAdQuest = Game.Instance.Location.Quests.IsAdQuest(questInfo);
			// Ad quests show the video button only while in progress and never show the go-to-task
			// button.
			_questDescriptionPage.ShowVideoButton.gameObject.SetActive(isAdQuest && state == RewardCollectState.InProgress);
			_questDescriptionPage.GoToTaskButton.gameObject.SetActive(Game.Instance.Location.Quests.HasNavigate(questInfo) && !isAdQuest);
			_questDescriptionPage.CompleteLabel.gameObject.SetActive(state == RewardCollectState.Collected);
			_questDescriptionPage.InProgressLabel.gameObject.SetActive(state == RewardCollectState.InProgress);
			_questDescriptionPage.CompleteProgressLabel.gameObject.SetActive(state == RewardCollectState.Available || state == RewardCollectState.WaitForResponse);
			if (state == RewardCollectState.Available)
			{
				_questDescriptionPage.ClaimRewardButton.interactable = true;
				_questDescriptionPage.ClaimRewardButton.gameObject.SetDesaturated(false);
				_questDescriptionPage.ClaimRewardButton.gameObject.Enable();
			}
			else if (state == RewardCollectState.WaitForResponse)
			{
				_questDescriptionPage.ClaimRewardButton.interactable = true;
				_questDescriptionPage.ClaimRewardButton.gameObject.SetDesaturated(true);
			}
		}

		/// <summary>
		/// Without the extra-rewards feature, it shows the premium info tooltip at the slot. With
		/// the feature, it shows a daily-points tooltip at a point half the slot's width to the
		/// right of its pivot.
		/// </summary>
		private void PremiumRewardSlotClickHandler(BaseRewardSlot slot)
		{
			if (!Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.ADDITIONAL_DAILY_QUEST_REWARDS))
			{
				PremiumInfoTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<PremiumInfoTooltip>(gameObject.GetComponentInParent<GuiBase>(), slot.transform.position);
				tooltip.Init(Localization.Get("LID.QuestPremiumRewardTooltip.Text"), true);
			}
			else
			{
               var tooltip = Main.Instance.GuiManager.ShowTooltip<DisenchantResultResourcesTooltip>(gameObject.GetComponentInParent<GuiBase>(), slot.transform.TransformPoint(slot.GetComponent<RectTransform>().sizeDelta.x / 2f, 0f, 0f));
               tooltip.Init(Localization.Get("LID.Reward.DailyQuestPoints.Header"), Localization.Get("LID.Reward.DailyQuestPoints.Description"));
			}
		}

		/// <summary>
		/// Each tab handler hides the other pages and shows its own before rebuilding it, so the
		/// rebuild sees the current layout.
		/// </summary>
		public void OnSelectChapterQuests()
		{
			_allChaptersCompletePage.Page.SetActive(false);
			_chapterCompletePage.Page.SetActive(false);
			_chapterCompletePage.ChapterCompleteCheckmark.SetActive(false);
			_dailyQuestListPage.Page.SetActive(false);
			_chapterQuestsListPage.Page.SetActive(true);
			_fakeSocialNetwork.gameObject.SetActive(false);
			RefreshChapterInfo(ChapterQuestInfo.CreateDefault());
		}

		public void OnSelectDailyQuests()
		{
			_allChaptersCompletePage.Page.SetActive(false);
			_chapterCompletePage.Page.SetActive(false);
			_chapterCompletePage.ChapterCompleteCheckmark.SetActive(false);
			_chapterQuestsListPage.Page.SetActive(false);
			_dailyQuestListPage.Page.SetActive(true);
			_fakeSocialNetwork.gameObject.SetActive(false);
			RefreshDailyQuestsInfo();

			// After the rebuild, the ad quest is refreshed, new daily quests are marked as viewed
			// and ChangedEvent is fired, which also reaches OnQuestsChanged in this dialog.
			Game.Instance.Location.Quests.DailyQuests.RefreshAdQuest();
			Game.Instance.Location.Quests.DailyQuests.MarkAsViewedNewDailyQuests();
			Game.Instance.Location.Quests.ChangedEvent.Call();
		}

		public void ShowDailyQuests()
		{
			_pageControl.SelectTab((int)QuestPageType.DailyQuestPage);
		}

		/// <summary>
		/// Switches to the daily tab and, when a quest is given, selects it and scrolls its row
		/// into view. The container is rebuilt first so ScrollTo reads real heights.
		/// </summary>
		public void SelectDailyQuests(IQuestInfo questInfo = null)
		{
			_pageControl.SelectTab((int)QuestPageType.DailyQuestPage);
			if (questInfo != null)
			{
				OnClickQuest(questInfo);
				var layout = _dailyQuestListPage.QuestsContainer.GetComponentInChildren<VerticalLayoutGroup>();
				var childCount = layout != null ? layout.transform.childCount : 0;
				QuestTask selectedTask = null;
				for (int i = 0; i < childCount; i++)
				{
					var questTask = layout != null ? layout.transform.GetChild(i).GetComponent<QuestTask>() : null;
					if (questTask != null && questTask.QuestInfo.GetQuest().Id == questInfo.GetQuest().Id)
					{
						selectedTask = questTask;
						break;
					}
				}
				if (selectedTask != null)
				{
					_dailyQuestListPage.QuestsContainer.ForceRebuild();
					ScrollTo(selectedTask, QuestPageType.DailyQuestPage);
				}
			}
		}

		public void OnSelectFakeSocial()
		{
			_allChaptersCompletePage.Page.SetActive(false);
			_chapterCompletePage.Page.SetActive(false);
			_chapterCompletePage.ChapterCompleteCheckmark.SetActive(false);
			_dailyQuestListPage.Page.SetActive(false);
			_chapterQuestsListPage.Page.SetActive(false);
			_questDescriptionPage.Page.SetActive(false);
			_fakeSocialNetwork.gameObject.SetActive(true);
			_fakeSocialNetwork.Refresh();
			// Leaving for the social page also stops any running reward animation, which the quest
			// tabs do not do.
			TryStopRewardAnimation();

			FakeSocialNetworkState.SetAllWallpostsRead();

			Game.Instance.Location.Quests.ChangedEvent.Call();
			_pageControl.UpdateCounters();
		}

		public void OnDailyQuestsRefreshTimerClicked()
		{
			var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(this, _dailyQuestListPage.RefreshTimerTooltipTransform.position);
			tooltip.Init(SimpleTooltip.ArrowPointing.Up).SetText(Localization.Get("LID.Quest.Daily.Refresh.Description"));
		}

		public void OnDailyQuestRewrdClicked()
		{
			Chest chestReward = Game.Instance.Location.Quests.DailyQuests.GetCurrentChestReward();
			if (chestReward == null)
			{
				return;
			}

			ChestContentInfoDialog dialog = Main.Instance.GuiManager.ShowDialog<ChestContentInfoDialog>();
			dialog.InitChestInfo(chestReward);

			// The chest dialog receives a new copy of the custom content prefab each time it
			// opens.
			GameObject customContent = UnityEngine.Object.Instantiate(_dailyQuestListPage.CustomChestContent) as GameObject;
			dialog.SetCustomContent(customContent.transform);
		}

		public void OnChapterQuestRewardClicked()
		{
			Chest chestReward = Game.Instance.Location.Quests.ChapterQuests.GetChapterReward();
			if (chestReward == null)
			{
				return;
			}

			ChestContentInfoDialog dialog = Main.Instance.GuiManager.ShowDialog<ChestContentInfoDialog>();
			dialog.InitChestInfo(chestReward);
		}

		/// <summary>
		/// Rebind resets the animator first. A jumping chest plays normally. A still chest is set
		/// to the first frame of the clip with speed 0 and the animator is disabled, so it rests in
		/// that pose.
		/// </summary>
		private void SetChestJump(bool needToJump)
		{
			_dailyQuestListPage.ChestAnimation.Rebind();
			if (needToJump)
			{
				_dailyQuestListPage.ChestAnimation.Play("Q_chest_twitch");
				_dailyQuestListPage.ChestAnimation.speed = 1;
			}
			else
			{
				_dailyQuestListPage.ChestAnimation.Play("Q_chest_twitch", -1, 0);
				_dailyQuestListPage.ChestAnimation.speed = 0;
			}
			_dailyQuestListPage.ChestAnimation.enabled = needToJump;
		}

		private void StartDailyQuestClaimAnimation(Vector3 from)
		{
			// The effect flies from the reward slot to a point half the scroll image's width to
			// the right of that image's position, with its sparks placed under the reward scroll.
			Vector3 to = _dailyQuestListPage.ScrollImage.transform.position + new Vector3(_dailyQuestListPage.ScrollImage.rectTransform.sizeDelta.x / 2f, 0);
			GameObject sparksParent = _questDescriptionPage.RewardScroll.gameObject;
			Sprite effectSprite = _dailyQuestListPage.ScrollImage.sprite;
			Game.Instance.TryToPlayEffectWithSprite(from, to, effectSprite, sparksParent, Color.white);
		}

		#endregion
		/// <summary>
		/// Set while the claim coroutine runs; every refresh path checks it, and only the
		/// coroutine's end or TryStopRewardAnimation clears it.
		/// </summary>
		private IEnumerator _rewardAnimation;
        private readonly List<BaseRewardSlot> _currentQuestRewardSlotList = new List<BaseRewardSlot>();
        private readonly List<BaseRewardSlot> _currentQuestPremiumRewardSlotList = new List<BaseRewardSlot>();
		/// <summary>
		/// The quest shown in the description panel, of either kind. Chapter code casts it to
		/// ChapterQuestInfo, and null on a quest info means nothing is selected.
		/// </summary>
		private IQuestInfo _questInfo;
	}
}
