/*
 * Each quest kind answers these per-quest queries; DailyQuestManager, for one, reads its server
 * entries and treats a quest that no longer has an entry as collected.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace Sh.Quests
{
	/// <summary>
	/// Progress, rewards and their collection for one kind of quest (chapter or daily).
	/// </summary>
	public abstract class IQuestManager
	{
		public abstract int GetCountQuestsWithAvailableReward();

		public abstract int GetLimit(IQuestInfo questInfo);

		public abstract int GetProgress(IQuestInfo questInfo);

		public abstract RewardCollectState GetRewardCollectState(IQuestInfo questInfo);

		public abstract IList<Reward> GetRewardList(IQuestInfo questInfo);

		public abstract IList<Reward> GetAdditionalRewardList(IQuestInfo questInfo);

		public abstract void ClaimReward(IQuestInfo questInfo);

		public abstract bool IsRewardClaimed(IQuestInfo questInfo);

		/// <summary>
		/// DailyQuestManager implements this as the sign of the id difference, so the lower quest
		/// id sorts first.
		/// </summary>
		public abstract int EqualsCollectRewardStateComparator(IQuestInfo left, IQuestInfo right);
	}
}
