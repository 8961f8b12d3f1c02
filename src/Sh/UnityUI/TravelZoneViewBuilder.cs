/*
 * Implements IZoneViewBuilder for a travel zone from settings. A zone is locked while its
 * restrictions, built once in the constructor, fail in the simple context. It is never disabled
 * and never uses the fake space. BuildDescriptions adds up to three rows from the prefab: PvE
 * progress while some PvE or boss points remain unpassed, the PvP opponent count, and the invasion
 * count. Each row's number is wrapped in a size tag.
 */
using Sh.Quests;
using Sh.Restrictions;
using static Sh.ServerInteraction.TravelMapResponse.Types;
using Sh.Settings;
using Sh.UnityUI.Screens.BattleMap;
using System;
using System.Linq;
using Sh.Restrictions.Context;
using UnityEngine;

namespace Sh.UnityUI
{
    public class TravelZoneViewBuilder: IZoneViewBuilder
    {
        private readonly TravelZone _zone;
        private readonly RestrictionsCollection _restrictions;

        public TravelZoneViewBuilder(TravelZone zone)
        {
            this._zone = zone;
			this._restrictions = new RestrictionsCollection(this._zone.RestrictionsList);
        }


        public string TitleLid
        {
            get {  return _zone.Title; }
        }

        /// <summary>
        /// Locked zones use the plain text title. ZoneView also uses this style for disabled zones.
        /// </summary>
        public TitleType LockedTitleType {
            get {
                return TitleType.Text;
            }
        }

        public bool IsLocked()
        {
            return !_restrictions.Check(RestrictionContext.Simple);
        }

        public bool IsDisabled()
        {
            return false;
        }

        public void BuildDescriptions(Transform descContainer, TravelZoneDescription descPrefab)
        {
            // The number is wrapped in rich text. With DigitsFontSize 40, the PvE argument reads
            // "<size=40>3/7</size>".
            string startSizeTag = string.Format("<size={0}>", descPrefab.DigitsFontSize);
            //get completed info
            var completePointCount = Main.Instance.Session.TravelMap.PvE.GetPassedPointCountInZone(this._zone);
            // Only PVE and BOSS points count toward the total, and the progress row disappears
            // once the passed count reaches it.
            var totalPointCount = this._zone.TravelPointsList.Count(point => point.PointType == TravelPoint.Types.Type.PVE || point.PointType == TravelPoint.Types.Type.BOSS);
            if (completePointCount < totalPointCount) {
                var completedText = Localization.Get("LID.TravelMap.PointCompleted", startSizeTag + completePointCount + "/" + totalPointCount + "</size>");
                var completedDescDlg = UnityEngine.Object.Instantiate(descPrefab, descContainer, false);
                completedDescDlg.Init(TravelZoneDescription.ZoneDescriptionType.PVE_POINTS, completedText);
            }

            //get pvp info
            var pvpCount = Main.Instance.Session.TravelMap.PvP.GetPvpPointsInZone(this._zone.ZoneId).Count;
            // Rows with a zero count are skipped, so a zone may end up with no rows at all.
            // ZoneView then hides the container.
            if (pvpCount > 0) {
                string enemysText = Localization.Get("LID.TravelMap.PvPEnemys", startSizeTag + pvpCount + "</size>");
                var enemysDescription = UnityEngine.Object.Instantiate(descPrefab, descContainer, false);
                enemysDescription.Init(TravelZoneDescription.ZoneDescriptionType.PVP_POINTS, enemysText);
            }

            //get invasion info
            var invasionCount = Game.Instance.Location.Invasions.GetInvasionsInZone(this._zone.ZoneId).Count;
            if (invasionCount > 0) {
                string invText = Localization.Get("LID.TravelMap.Invasion", startSizeTag + invasionCount + "</size>");
                var invDescription = UnityEngine.Object.Instantiate(descPrefab, descContainer, false);
                invDescription.Init(TravelZoneDescription.ZoneDescriptionType.INVASIONS, invText);
            }

        }

        public void SetObjectNames(GameObject mainObject, GameObject buttonObject)
        {
            // A zone with id 5 gets objects named "zone_5" and "Zone5Button".
            mainObject.name = string.Format("zone_{0}", _zone.ZoneId);
            buttonObject.name = string.Format("Zone{0}Button", _zone.ZoneId);
        }

        public string GetUnlockAnimationDisplayedKey()
        {
            // There is one key per zone id, for example "new_open_zone_5".
            return "new_open_zone_" + _zone.ZoneId;
        }


        public bool IsFakeSpaceEnabled()
        {
            return false;
        }
    }
}
