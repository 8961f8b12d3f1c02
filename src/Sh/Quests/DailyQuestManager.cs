using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Quests
{
	/// <summary>
	/// Daily quests from the server's quest state: each is claimed once and then leaves the list;
	/// their rewards add quest points toward the current points chest. The list is refreshed at the
	/// server's refresh time.
	/// </summary>
	public class DailyQuestManager : IQuestManager
	{
		public event Action<QuestEntry> OnQuestAdded;
		public event Action<QuestEntry> OnQuestProgressChanged;
		public event Action OnQuestRemoved;

		public readonly List<QuestEntry> QuestEntryList = new List<QuestEntry>();

		private readonly HashSet<int> _viewedQuestIds = new HashSet<int>();
		private QuestPointsChestProgress _progress;
		private int _refreshTime;
		private bool _refreshRequested;

		public void Clear()
		{
			QuestEntryList.Clear();
			_progress = null;
			_refreshTime = 0;
			_refreshRequested = false;
		}

		/// <summary>
		/// Daily quests open at the throne grade the settings name.
		/// </summary>
		public bool IsAvailable()
		{
			return Game.Instance.Location.Rooms.GetThroneRoomGrade() >= DataHelper.Quests.GetMinThroneRoomGradeForDailyQuests();
		}

		public void SetRefreshTime(int refreshTime)
		{
			_refreshTime = refreshTime;
			_refreshRequested = false;
		}

		public void SetProgress(QuestPointsChestProgress progress)
		{
			_progress = progress;
		}

		public void RefreshQuestState()
		{
			_refreshRequested = true;
			QuestCommand.RequestQuestState();
		}

		public void UpdateGameTime()
		{
			if (!_refreshRequested && _refreshTime > 0 && GameTime.ServerTime >= _refreshTime && IsAvailable())
			{
				RefreshQuestState();
			}
		}

		public void ProcessDailyQuest(QuestEntry questEntry)
		{
			int index = QuestEntryList.FindIndex(x => x.Id == questEntry.Id);
			if (index >= 0)
			{
				QuestEntryList[index] = questEntry;
				if (OnQuestProgressChanged != null)
				{
					OnQuestProgressChanged(questEntry);
				}
				return;
			}

			QuestEntryList.Add(questEntry);
			if (OnQuestAdded != null)
			{
				OnQuestAdded(questEntry);
			}
		}

		public void DispatchQuestRemoved()
		{
			if (OnQuestRemoved != null)
			{
				OnQuestRemoved();
			}
		}

		public void MarkAsViewedNewDailyQuests()
		{
			foreach (var questEntry in QuestEntryList)
			{
				_viewedQuestIds.Add(questEntry.Id);
			}
		}

		/// <summary>
		/// The ad quest's progress is the server's: ask it again.
		/// </summary>
		public void RefreshAdQuest()
		{
			if (QuestEntryList.Any(x => DataHelper.Quests.IsAdQuest(x.Id)))
			{
				QuestCommand.RequestQuestState();
			}
		}

		public void AddCurrentPoints(int points)
		{
			if (_progress == null)
			{
				return;
			}

			_progress = new QuestPointsChestProgress(_progress.ChestId, _progress.Points + points);
			Game.Instance.Location.Quests.ChangedEvent.Call();
		}

		private DailyQuests.Types.QuestPointsChest GetCurrentPointsChest()
		{
			return _progress == null ? null : DataHelper.Quests.GetDailyQuestReward(_progress.ChestId);
		}

		public int GetCurrentPoints()
		{
			return _progress == null ? 0 : _progress.Points;
		}

		/// <summary>
		/// The points the current chest asks for.
		/// </summary>
		public int GetMaxPoints()
		{
			var pointsChest = GetCurrentPointsChest();
			return pointsChest == null ? 0 : pointsChest.Points;
		}

		public int GetRefreshTime()
		{
			return _refreshTime;
		}

		/// <summary>
		/// The daily quests in the order of their reward state (see QuestsManager).
		/// </summary>
		public IList<IQuestInfo> GetSortedQuestInfoList()
		{
			List<IQuestInfo> result = QuestEntryList.Select(x => (IQuestInfo)DailyQuestInfo.Create(x)).ToList();
			result.Sort(QuestsManager.QuestInfoComparatorWithCollectRewardState);
			return result;
		}

		public Chest GetCurrentChestReward()
		{
			var pointsChest = GetCurrentPointsChest();
			return pointsChest == null ? null : DataHelper.Chests.GetChest(pointsChest.ChestId);
		}

		private bool CanClaimCurrentPoints()
		{
			var pointsChest = GetCurrentPointsChest();
			return pointsChest != null && _progress.Points >= pointsChest.Points;
		}

		/// <summary>
		/// The points chest is asked of the server once enough points are gathered; the server's
		/// quest state then brings the next chest.
		/// </summary>
		public void ClaimCurrentPoints()
		{
			if (!CanClaimCurrentPoints())
			{
				return;
			}

			QuestCommand.ClaimQuestPointsReward();
		}

		public override int GetCountQuestsWithAvailableReward()
		{
			return QuestEntryList.Count(x => x.Completed) + (CanClaimCurrentPoints() ? 1 : 0);
		}

		private QuestEntry GetEntry(IQuestInfo questInfo)
		{
			return QuestEntryList.FirstOrDefault(x => x.Id == questInfo.GetQuest().Id);
		}

		public override int GetLimit(IQuestInfo questInfo)
		{
			var entry = GetEntry(questInfo);
			return entry == null ? questInfo.GetQuest().Task.Limit : entry.Limit;
		}

		public override int GetProgress(IQuestInfo questInfo)
		{
			var entry = GetEntry(questInfo);
			return entry == null ? questInfo.GetQuest().Task.Limit : entry.Progress;
		}

		/// <summary>
		/// A claimed daily quest has left the list, so a quest without an entry is collected.
		/// </summary>
		public override RewardCollectState GetRewardCollectState(IQuestInfo questInfo)
		{
			var entry = GetEntry(questInfo);
			if (entry == null)
			{
				return RewardCollectState.Collected;
			}

			return entry.Completed ? RewardCollectState.Available : RewardCollectState.InProgress;
		}

		public override IList<Reward> GetRewardList(IQuestInfo questInfo)
		{
			var entry = GetEntry(questInfo);
			return entry == null ? questInfo.GetQuest().RewardsList : entry.RewardsList;
		}

		public override IList<Reward> GetAdditionalRewardList(IQuestInfo questInfo)
		{
			return null;
		}

		public override void ClaimReward(IQuestInfo questInfo)
		{
			if (GetRewardCollectState(questInfo) != RewardCollectState.Available)
			{
				return;
			}

			var entry = GetEntry(questInfo);
			Game.Instance.Location.Quests.ChangedEvent.Lock();
			RewardsManager.GiveWithoutCheck(entry.RewardsList);
			QuestCommand.ClaimDailyQuestReward(entry.Id);
			QuestEntryList.Remove(entry);
			DispatchQuestRemoved();
			Game.Instance.Location.Quests.ChangedEvent.Call();
			Game.Instance.Location.Quests.ChangedEvent.Unlock();
		}

		public override bool IsRewardClaimed(IQuestInfo questInfo)
		{
			return GetRewardCollectState(questInfo) == RewardCollectState.Collected;
		}

		public override int EqualsCollectRewardStateComparator(IQuestInfo left, IQuestInfo right)
		{
			return Math.Sign(left.GetQuest().Id - right.GetQuest().Id);
		}
	}
}
