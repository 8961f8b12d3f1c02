using System.Linq;
using Sh.UnityUI.Screens.BattleMap;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The festival travel zones' entry on the battle map: disabled when no zone is running,
    /// locked while the running zones are all switched off by restrictions.
    /// </summary>
    public class FestivalZoneViewBuilder : IZoneViewBuilder
    {
        public string TitleLid
        {
            get { return "LID.TravelMap.Festival.Title"; }
        }

        public TitleType LockedTitleType
        {
            get { return TitleType.Text; }
        }

        public bool IsLocked()
        {
            return !IsDisabled() && !Main.Instance.Session.TravelMap.FestivalZones.GetFestivalZones().Any(zone => zone.IsAvailable());
        }

        public bool IsDisabled()
        {
            return !Main.Instance.Session.TravelMap.FestivalZones.HasActive();
        }

        public void BuildDescriptions(Transform descContainer, TravelZoneDescription descPrefab)
        {
        }

        public void SetObjectNames(GameObject mainObject, GameObject buttonObject)
        {
            mainObject.name = "FestivalZone";
            buttonObject.name = "ZoneButton";
        }

        public string GetUnlockAnimationDisplayedKey()
        {
            return "FestivalZoneView.UnlockAnimationDisplayedKey";
        }

        public bool IsFakeSpaceEnabled()
        {
            return false;
        }
    }
}
