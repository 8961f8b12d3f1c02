/*
 * Recognizes quests whose tags begin with clan_war, place, squad and builds a tutorial step that
 * leads the player to the clan wars entry in the clan hall. The clan hall logic comes from
 * QuestNavigationToJoinClan, so while the hall is missing or still at grade 1 under construction
 * the player is led to buy or finish it instead. Quests are never blocked here.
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
    public class QuestNavigationToClanWar : IQuestNavigationElement
    {
        private const string TagClanWar = "clan_war";
        private const string TagPlace = "place";
        private const string TagSquad = "squad";

        #region Navigation
        public override bool HasNavigation(IList<string> tags)
        {
            // With fewer than three tags there is nothing to match; tags after the third are
            // ignored.
            if (tags.Count < 3)
            {
                return false;
            }
            return tags[0] == TagClanWar && tags[1] == TagPlace && tags[2] == TagSquad;
        }

        /// <summary>
        /// Returns false outside the player's own normal location, and otherwise true only when a
        /// clan hall exists and is either above grade 1 or not under construction.
        /// </summary>
        private static bool HasClanHall()
        {
            if (Game.IsNotOurNormalLocation())
            {
                return false;
            }
            var clanHall = Game.Instance.Location.Rooms.GetRoomByType(RoomTypes.Type.CLAN_HALL);
            return clanHall != null && (clanHall.Room.Grade > 1 || !clanHall.IsUnderConstruction());
        }

        public override bool HasWrongNavigation(Quest quest)
        {
            return false;
        }

        public override string GetWrongNavigationMessage()
        {
            return null;
        }

        public override TutorialStep GetNavigation(IList<string> tags)
        {
            var tutorialBuilder = QuestNavigationToJoinClan.TryPerformTutorialOnClanHall((builder, clanHall) =>
            {
                builder.AddActionShowArrowOnRoom(clanHall.Id).AddSubstep().AddActionShowArrowOnUi("ClanWars", ArrowOrientation.DOWN);
            });
            // A null builder means no shop good for the hall was found and a message was already
            // shown, so no step is built.
            return tutorialBuilder != null ? tutorialBuilder.Build() : null;
        }
        #endregion
    }
}
