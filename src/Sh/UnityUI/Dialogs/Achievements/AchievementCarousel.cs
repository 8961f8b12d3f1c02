/*
 * Holds achievement data in display order and feeds it to the base carousel on the first fill
 * only. Later Init calls just re-initialise the panels already shown with their current data.
 * Callers can also animate a crown on the panel for a given achievement, or scroll to the first
 * achievement whose reward can be claimed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.UnityUI.Screens;

namespace Sh.UnityUI.Dialogs.Achievements
{
    public class AchievementCarousel : BaseCarousel<AchievementData, AchievementPanel>
    {
        /// <summary>
        /// Orders by PlaceInOrder and breaks ties by Id, so equal places still sort the same way
        /// each time; e.g. (place 2, id 7) comes before (place 2, id 9), and both come after (place
        /// 1, id 50).
        /// </summary>
        private static int AchievementComparator(AchievementData lhs, AchievementData rhs)
        {
            if (lhs.Achievement.PlaceInOrder < rhs.Achievement.PlaceInOrder)
            {
                return -1;
            }
            if (lhs.Achievement.PlaceInOrder > rhs.Achievement.PlaceInOrder)
            {
                return 1;
            }
            if (lhs.Achievement.Id < rhs.Achievement.Id)
            {
                return -1;
            }
            if (lhs.Achievement.Id > rhs.Achievement.Id)
            {
                return 1;
            }
            return 0;
        }

        public void Init(IList<AchievementData> data)
        {
            // The sorted list is only built while no items are visible; once the carousel is
            // filled, the data argument is ignored and each panel re-reads its own Data.
            if (GetVisibleItems().Count == 0)
            {
                // Sorting a copy leaves the caller's list in its original order.
                var dataList = new List<AchievementData>();
                dataList.AddRange(data);
                dataList.Sort(AchievementComparator);

                base.Init(dataList, null);
            }
            else
            {
                foreach (AchievementPanel visibleItem in GetVisibleItems())
                {
                    visibleItem.Init(visibleItem.Data);
                }
            }
        }

        public void AnimateSuitableItem(AchievementData achievement)
        {
            // Matches by Id among visible panels only; if none shows this achievement, nothing is
            // animated.
            AchievementPanel targetItem = GetVisibleItems().FirstOrDefault((AchievementPanel element) => element.Data.Id == achievement.Id);
            if (targetItem != null)
            {
                targetItem.AnimateLastCrown();
            }
        }

        public void TryScrollToFirstAvailableAchievement()
        {
            // Walks the carousel's data in its stored order and stops at the first claimable
            // achievement; if none can be claimed, nothing scrolls.
            foreach (AchievementData achievement in GetDataList())
            {
                if (achievement.CanClaimReward())
                {
                    ScrollTo(achievement, true);
                    break;
                }
            }
        }
    }
}
