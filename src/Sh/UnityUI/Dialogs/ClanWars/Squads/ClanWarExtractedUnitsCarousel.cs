/*
 * Carousel that lists extracted squads, pairing each info object with a
 * ClanWarExtractedSquadCarouselItem view.
 */
using Sh.Clans.ClanWars.MapInfo;

using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    public class ClanWarExtractedUnitsCarousel : BaseCarousel<ClanWarExtractedSquadItemInfo, ClanWarExtractedSquadCarouselItem> { }
}
