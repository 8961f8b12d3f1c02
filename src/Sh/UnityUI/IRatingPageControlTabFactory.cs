/*
 * Creates the rating tabs for global, clan, tourney and clan war.
 */
namespace Sh.UnityUI
{
    public interface IRatingPageControlTabFactory
    {
        RatingPageControlTab CreateGlobalTab();
        RatingPageControlTab CreateClanTab();
        RatingPageControlTab CreateTourneyTab();
        RatingPageControlTab CreateClanWarTab();
    }
}
