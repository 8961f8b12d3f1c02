using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh
{
	/// <summary>
	/// One achievement as the server reports it (current level and progress, last rewarded level)
	/// beside its settings. A level counts as reached once its limit is; each reached level gives
	/// its reward once.
	/// </summary>
	public class AchievementData
	{
		public AchievementData(Settings.Achievement achievement, AchievementEntry entry, bool isOurAchievement)
		{
			Achievement = achievement;
			Entry = entry;
			IsOurAchievement = isOurAchievement;
		}

		public Settings.Achievement Achievement { get; private set; }

		public AchievementEntry Entry { get; internal set; }

		public bool IsOurAchievement { get; private set; }

		public int Id
		{
			get { return Entry.Id; }
		}

		public int Level
		{
			get { return Entry.Level; }
		}

		public int Progress
		{
			get { return Entry.Progress; }
		}

		public int GetMaxLevel()
		{
			return Achievement.LevelsList.Count;
		}

		public Settings.Achievement.Types.LevelInfo GetLevelInfo(int index)
		{
			return Achievement.LevelsList[index];
		}

		/// <summary>
		/// Levels whose limit is reached: those below the current one, and the current one once
		/// its progress meets its limit.
		/// </summary>
		public int GetCompletedLevelCount()
		{
			if (Entry.Level <= 0 || Achievement.LevelsNullOrEmpty)
			{
				return 0;
			}

			var current = GetLevelInfo(System.Math.Min(Entry.Level, GetMaxLevel()) - 1);
			return Entry.Level - 1 + (Entry.Progress >= current.Limit ? 1 : 0);
		}

		public bool IsAchievementComplete()
		{
			return Entry.RewardedLevel >= GetMaxLevel();
		}

		public bool IsRewardClaimed(int level)
		{
			return level <= Entry.RewardedLevel;
		}

		public bool CanClaimReward()
		{
			return IsOurAchievement && GetCompletedLevelCount() > Entry.RewardedLevel;
		}

		/// <summary>
		/// The level whose reward is the next to take, or the last level once all are taken.
		/// </summary>
		public Settings.Achievement.Types.LevelInfo GetRewardedLevelInfo()
		{
			return GetLevelInfo(System.Math.Min(Entry.RewardedLevel, GetMaxLevel() - 1));
		}
	}
}
