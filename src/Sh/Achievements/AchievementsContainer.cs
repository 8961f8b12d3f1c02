using System.Collections.Generic;
using System.Linq;

namespace Sh
{
	/// <summary>
	/// The achievements the achievement dialog lists, with the overall progress in levels.
	/// </summary>
	public class AchievementsContainer : List<AchievementData>
	{
		private AchievementsContainer(IEnumerable<AchievementData> achievements, bool isOurAchievements)
			: base(achievements)
		{
			IsOurAchievements = isOurAchievements;
		}

		public static AchievementsContainer CreateForOurLocation()
		{
			return new AchievementsContainer(Main.Instance.Session.Achievements, true);
		}

		/// <summary>
		/// Another player's achievements, as their profile lists them.
		/// </summary>
		public static AchievementsContainer CreateForProfile(IEnumerable<ServerInteraction.AchievementEntry> entries)
		{
			return new AchievementsContainer(entries.Select(entry => new AchievementData(DataHelper.Achievements.GetAchievement(entry.Id), entry, false)), false);
		}

		public bool IsOurAchievements { get; private set; }

		public int TotalProgress
		{
			get { return this.Sum(x => x.GetMaxLevel()); }
		}

		public int CurrentProgress
		{
			get { return this.Sum(x => x.GetCompletedLevelCount()); }
		}
	}
}
