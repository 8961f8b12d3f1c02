/*
 * Matches quests tagged "win pve id_N" or "win pve first id_N" and builds arrows from the map
 * button to the target's zone button, then its travel point, then the attack button. The PvE id is
 * read from the last tag and looked up in static travel map data. Its zone comes from the
 * session's PvE state. If the target point is not yet available, an extra arrow first points at an
 * available battle point in the same zone.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Tutorial;
using Sh.Utils.Log;

namespace Sh.Quests
{
    public class QuestNavigationToConcretePve : IQuestNavigationElement
    {
        public override bool HasNavigation(IList<string> tags)
        {
            // Both forms need an exact tag count (three or four), and the id tag is only checked
            // for its prefix here; its number is parsed in GetNavigation.
            return tags.Count == 3 && tags[0] == "win" && tags[1] == "pve" && tags[2].StartsWith("id_") ||
                   tags.Count == 4 && tags[0] == "win" && tags[1] == "pve" && tags[2] == "first" && tags[3].StartsWith("id_");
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
            // For "id_12" the split gives ["id", "12"], so pveId is 12; a non-numeric suffix makes
            // int.Parse throw.
            var pveId = int.Parse(tags.Last().Split('_')[1]);
            var point = DataHelper.TravelMap.GetTravelPointById(pveId);
            if (point == null)
            {
                Logger.Error("point is null");
                return null;
            }
            // The zone is found through the session rather than the point itself, and its ZoneId
            // names the zone button the second arrow targets.
            var zoneId = Main.Instance.Session.TravelMap.PvE.GetZoneForPoint(pveId);
            var zone = DataHelper.TravelMap.GetZoneById(zoneId);
            if (zone == null)
            {
                Logger.Error("zone is null");
                return null;
            }
            var tutorialBuilder = TutorialStepBuilder.Create();
            tutorialBuilder
                .AddActionShowArrowOnUi("ButtonMap", ArrowOrientation.LEFT, TutorialGameStateId.TUTORIAL_GAME_STATE_BATTLE_MAP)
                .AddSubstep()
                .AddActionShowArrowOnUi(string.Format("Zone{0}Button", zone.ZoneId), ArrowOrientation.DOWN)
                .AddSubstep()
                .AddActionShowArrowOnUi(string.Format("TravelPoint{0}", point.Id), ArrowOrientation.DOWN);
            // When the target cannot be reached yet, a detour arrow to a playable point in the
            // same zone is added, but only if one exists.
            if (!Main.Instance.Session.TravelMap.IsTravelPointAvailable(point, true))
            {
                var availPoint = GetAvailableTravelPoint(zone);
                if (availPoint != null)
                {
                    tutorialBuilder.AddSubstep();
                    tutorialBuilder.AddActionShowArrowOnUi(string.Format("TravelPoint{0}", availPoint.Id), ArrowOrientation.DOWN);
                }
            }
            // The attack button arrow is always the last substep, whether or not the detour arrow
            // was added.
            tutorialBuilder.AddSubstep().AddActionShowArrowOnUi("AttackButton", ArrowOrientation.DOWN);
            return tutorialBuilder.Build();
        }

        /// <summary>
        /// Returns null when the zone itself is unavailable; otherwise returns the last PVE or BOSS
        /// point in list order that is available, or null if none is.
        /// </summary>
        private TravelPoint GetAvailableTravelPoint(TravelZone zone)
        {
            if (!Main.Instance.Session.TravelMap.IsZoneAvailable(zone))
            {
                return null;
            }
            var point = zone.TravelPointsList
                            .LastOrDefault(travelPoint =>
                            {
                                var isBattlePoint = travelPoint.PointType == TravelPoint.Types.Type.PVE ||
                                                    travelPoint.PointType == TravelPoint.Types.Type.BOSS;
                                return isBattlePoint && Main.Instance.Session.TravelMap.IsTravelPointAvailable(travelPoint, true);
                            });
            return point;
        }
    }
}
