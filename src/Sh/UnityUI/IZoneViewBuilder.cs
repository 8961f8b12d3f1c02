/*
 * Supplies the zone-specific data ZoneView needs: names, title, locked or disabled state,
 * description rows, an unlock-animation key and the fake-space flag.
 */
using Sh.UnityUI.Screens.BattleMap;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Sh.UnityUI
{
    public interface IZoneViewBuilder
    {
        void SetObjectNames(GameObject mainObject, GameObject buttonObject);
        string TitleLid { get; }
        TitleType LockedTitleType { get; }
        bool IsLocked();
        bool IsDisabled();
         void BuildDescriptions(Transform tr, TravelZoneDescription descPrefab);

        string GetUnlockAnimationDisplayedKey();

        bool IsFakeSpaceEnabled();
    }
}
