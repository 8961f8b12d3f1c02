/*
 * Binds the generic carousel to clan rating entries and their row view.
 */
using Sh.ServerInteraction;
using UnityEngine;

namespace Sh.UnityUI
{
public class ClansRatingCarousel : BaseCarousel<RatingTopEntry<RatingTopClanContainer.Extension>, ClanRatingCarouselItem> {
}
}
