/*
 * Supplies the battle map's crusade zone with fixed texts, names and keys, and reads its locked
 * and disabled states from the session's crusade manager at each call, so they follow that
 * manager's current state.
 */
using Sh.UnityUI.Screens.BattleMap;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The crusade's zone on the battle map: locked below the crusade's throne grade, disabled
    /// while the server has the crusade switched off.
    /// </summary>
    public class CrusadeZoneViewBuilder : IZoneViewBuilder
    {
        public string TitleLid
        {
            get { return "LID.TravelMap.Crusade.Title"; }
        }

        public TitleType LockedTitleType
        {
            get { return TitleType.Tape; }
        }

        public bool IsLocked()
        {
            return Main.Instance.Session.CrusadeManager.IsRestrictedByThroneRoom();
        }

        public bool IsDisabled()
        {
            return !Main.Instance.Session.CrusadeManager.IsEnabled;
        }

        /// <summary>
        /// The body is empty, so the container gets no description rows and the prefab is not used.
        /// </summary>
        public void BuildDescriptions(Transform descContainer, TravelZoneDescription descPrefab)
        {
        }

        public void SetObjectNames(GameObject mainObject, GameObject buttonObject)
        {
            mainObject.name = "CrusadeZone";
            buttonObject.name = "ZoneButton";
        }

        public string GetUnlockAnimationDisplayedKey()
        {
            return "CrusadeZoneView.UnlockAnimationDisplayedKey";
        }

        /// <summary>
        /// Always false, so the crusade zone never turns on fake space.
        /// </summary>
        public bool IsFakeSpaceEnabled()
        {
            return false;
        }
    }
}
