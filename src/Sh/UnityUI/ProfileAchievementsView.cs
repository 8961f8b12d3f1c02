/*
 * Shows a profile's achievement progress. GetData picks the achievements part of ProfileData, Init
 * shows it as a bar and a current/total label, and a click lets the data open the dialog.
 */
using Sh.UnityUI.ProgressBars;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Achievements section: achievement levels reached out of all; the button opens the
    /// achievements.
    /// </summary>
    public class ProfileAchievementsView : ProfileView<IProfileAchievementsData>
    {
        [SerializeField] private ValueProgressBar _progress;
        [SerializeField] private Text _progressLabel;

        protected override IProfileAchievementsData GetData(ProfileData data)
        {
            return data.Achievements;
        }

        protected override void Init()
        {
            // Total is passed before current, and the label shows them the other way round. For
            // example, 7 of 20 gives the bar (20, 7) and the text 7/20.
            _progress.SetProgress(Data.TotalProgress, Data.CurrentProgress);
            _progressLabel.text = string.Format("{0}/{1}", Data.CurrentProgress, Data.TotalProgress);
        }

        public void OnAchievementsClicked()
        {
            Data.OpenAchievementsDialog();
        }
    }
}
