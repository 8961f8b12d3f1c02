/*
 * Matches quests tagged join, clan, member and guides the player to the clan hall's Clan context
 * button. The public static TryPerformTutorialOnClanHall is also used by clan war navigation. It
 * decides whether the hall must be bought, whether its grade 1 construction must be finished, or
 * whether it is ready. Only in the ready case does it let the caller's callback add the final
 * arrows.
 */
using System;
using System.Collections.Generic;
using Sh.Rooms;
using Sh.Settings;
using RoomTypes = Sh.Settings.Room.Types;
using Sh.Tutorial;
using Sh.UnityUI;

namespace Sh.Quests
{
    public class QuestNavigationToJoinClan : IQuestNavigationElement
    {
        private const string TagJoin = "join";
        private const string TagClan = "clan";
        private const string TagMember = "member";
        private const string ContextButtonClan = "Clan";

        #region Navigation
        public override bool HasNavigation(IList<string> tags)
        {
            if (tags.Count < 3)
            {
                return false;
            }
            return tags[0] == TagJoin && tags[1] == TagClan && tags[2] == TagMember;
        }

        public override bool HasWrongNavigation(Quest quest)
        {
            return false;
        }

        public override string GetWrongNavigationMessage()
        {
            return null;
        }

        /// <summary>
        /// Handles three cases. With no hall, it adds a step to buy its shop good, then a step to
        /// upgrade that room to exactly grade 1. With a grade 1 hall under construction, it adds
        /// only the upgrade step. In any other case it calls the callback if one is given. It
        /// returns null only when no shop good exists, after showing a message.
        /// </summary>
        public static TutorialStepBuilder TryPerformTutorialOnClanHall(Action<TutorialStepBuilder, RoomBase> onClanHallExists)
        {
            var tutorialBuilder = TutorialStepBuilder.Create();
            var clanHall = Game.Instance.Location.Rooms.GetRoomByType(RoomTypes.Type.CLAN_HALL);
            if (clanHall == null)
            {
                var roomGood = GetSuitableShopGood(RoomTypes.Type.CLAN_HALL);
                if (roomGood == null)
                {
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Rating.Wait.Server.Response"));
                    return null;
                }
                // The upgrade step takes its room id from the shop good, because no room exists
                // yet.
                tutorialBuilder.AddActionBuyShopGood(roomGood, false).AddSubstep().AddActionUpgradeCustomRoom(
                    RoomTypes.Type.CLAN_HALL, roomGood.GetRoomId(), 1, CompareType.EQUAL);
            }
            else if (clanHall.Room.Grade == 1 && clanHall.IsUnderConstruction())
            {
                tutorialBuilder.AddActionUpgradeCustomRoom(RoomTypes.Type.CLAN_HALL, clanHall.Room.Id, 1, CompareType.EQUAL);
            }
            else if (onClanHallExists != null)
            {
                onClanHallExists.Invoke(tutorialBuilder, clanHall);
            }
            return tutorialBuilder;
        }

        public override TutorialStep GetNavigation(IList<string> tags)
        {
            var tutorialBuilder = TryPerformTutorialOnClanHall((builder, clanHall) =>
            {
                builder.AddActionShowArrowOnRoom(clanHall.Id).AddSubstep().AddActionShowArrowOnUi(ContextButtonClan, ArrowOrientation.DOWN);
            });
            return tutorialBuilder != null ? tutorialBuilder.Build() : null;
        }

        /// <summary>
        /// Looks up the shop good that contains a room of the given type.
        /// </summary>
        private static RoomGoodEntity GetSuitableShopGood(RoomTypes.Type roomType)
        {
            return DataHelper.Shop.GetShopGoodWithRoom(roomType);
        }
        #endregion
    }
}
