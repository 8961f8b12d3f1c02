/*
 * Carousel of squad slots. The nested item type picks each cell's content prefab and row height.
 */
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    public class ClanWarSquadsCarousel : BaseCarousel<IClanWarSquadCarouselItemInfo, ClanWarSquadCarouselItem>
    {
        [System.Serializable]
        public enum ClanWarSquadCarouselItemType
        {
            Empty,
            Filled,
            Editable
        }
    }
}
