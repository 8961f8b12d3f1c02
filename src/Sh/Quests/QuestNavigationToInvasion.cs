/*
 * Matches quests tagged win, pve, invasion and hands navigation to a tutorial action that goes to
 * an available battle, limited to PVE travel points. HasWrongNavigation blocks such a quest when
 * the location reports no available invasions, and GetWrongNavigationMessage returns the matching
 * localized text.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.Tutorial;

namespace Sh.Quests
{
    public class QuestNavigationToInvasion : IQuestNavigationElement
    {
        private const string TagWin = "win";
        private const string TagPve = "pve";
        private const string TagInvasion = "invasion";

        #region Navigation
        public override bool HasNavigation(IList<string> tags)
        {
            if (tags.Count < 3)
            {
                return false;
            }
            return tags[0] == TagWin && tags[1] == TagPve && tags[2] == TagInvasion;
        }

        public override bool HasWrongNavigation(Quest quest)
        {
            // Reusing HasNavigation means other quests are never blocked, even when the invasion
            // list is empty.
            return HasNavigation(quest.Task.TagsList) && Game.Instance.Location.Invasions.GetAvailableInvasionList().Count == 0;
        }

        public override string GetWrongNavigationMessage()
        {
            return Localization.Get("LID.NotEnough.AvailableInvasionPoints");
        }

        public override TutorialStep GetNavigation(IList<string> tags)
        {
            var tutorialBuilder = TutorialStepBuilder.Create();
            // Only the PVE point type is allowed, so the battle action will not pick other point
            // types.
            var allowedTravelPointsTypes = new List<TravelPoint.Types.Type>();
            allowedTravelPointsTypes.Add(TravelPoint.Types.Type.PVE);
            return tutorialBuilder
                .AddActionGoToAvailableBattle(allowedTravelPointsTypes, 1f)
                .Build();
        }
        #endregion
    }
}
