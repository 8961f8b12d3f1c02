/*
 * Binds the generic carousel to player rating entries and their row view.
 */
namespace Sh.UnityUI
{
public class CharactersRatingCarousel : BaseCarousel<RatingTopCharacterContainerDefault.RatingEntry, PlayersRatingCarouselItem> {
}
}
