/*
 * Base for the views a squad carousel cell can show. Each subclass reports its one item type,
 * which the cell uses to pick the matching prefab.
 */
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    public abstract class ClanWarSquadCarouselItemContent : MonoBehaviour
    {
        public abstract ClanWarSquadsCarousel.ClanWarSquadCarouselItemType GetItemType();
        public abstract void Refresh(IClanWarSquadCarouselItemInfo info);
        public abstract void SetReplaceContentVisible(bool replaceContentVisible);
    }
}
