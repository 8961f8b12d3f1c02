/*
 * Matches quests tagged obtain, unit, and a third tag with exactly one underscore. The text before
 * the underscore is read as a UnitStat. The step points at the first training room for that stat,
 * or buys a suitable training room from the shop if the location has none.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;
using Sh.Settings;
using RoomTypes = Sh.Settings.Room.Types;
using Sh.Tutorial;

namespace Sh.Quests
{
    public class QuestNavigationToObtainUnit : IQuestNavigationElement
    {
        public override bool HasNavigation(IList<string> tags)
        {
            // A third tag of the form "A_B" matches; "A" or "A_B_C" do not.
            return tags.Count == 3 && tags[0] == "obtain" && tags[1] == "unit" && tags[2].Count(x => x == '_') == 1;
        }

        public override bool HasWrongNavigation(Quest quest)
        {
            return false;
        }

        public override string GetWrongNavigationMessage()
        {
            return string.Empty;
        }

        public override TutorialStep GetNavigation(IList<string> tags)
        {
            var splitted = tags[2].Split('_');
            // Parsing ignores case; text that is not a UnitStat name makes Enum.Parse throw.
            var unitStat = (UnitStat)System.Enum.Parse(typeof(UnitStat), splitted[0], true);
            var rooms = Game.Instance.Location.Rooms.FindAll(x =>
                x.Room.Type == RoomTypes.Type.TRAINING &&
                x.Room.GetExtension<TrainingRoomArticle>(TrainingRoomArticle.Ext).Stat == unitStat);
            var tutorialBuilder = TutorialStepBuilder.Create();
            if (rooms.Count == 0)
            {
                tutorialBuilder.AddActionBuyShopGood(GetSuitableShopGood(unitStat), false);
            }
            else
            {
                // With several matching rooms, only the first one found gets the arrow.
                tutorialBuilder.AddActionShowArrowOnRoom(rooms[0].Id);
            }
            return tutorialBuilder.Build();
        }

        private IShopGoodEntity GetSuitableShopGood(UnitStat unitStat)
        {
            return DataHelper.Shop.GetRoomShopGoodForTraining(unitStat);
        }
    }
}
