using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.Achievements;

namespace Sh.UnityUI
{
    /// <summary>
    /// The achievements part of a profile: levels completed out of all levels. The player's own
    /// profile shows the session's achievements, another player's those the profile lists.
    /// </summary>
    public class ProfileAchievementsData : IProfileAchievementsData
    {
        private readonly AchievementsContainer _achievements;

        public ProfileAchievementsData(IEnumerable<AchievementEntry> entries, bool ours)
        {
            _achievements = ours ? AchievementsContainer.CreateForOurLocation() : AchievementsContainer.CreateForProfile(entries);
        }

        public int CurrentProgress
        {
            get { return _achievements.CurrentProgress; }
        }

        public int TotalProgress
        {
            get { return _achievements.TotalProgress; }
        }

        public void OpenAchievementsDialog()
        {
            Main.Instance.GuiManager.ShowDialog<AchievementDialog>().Init(_achievements);
        }
    }
}
