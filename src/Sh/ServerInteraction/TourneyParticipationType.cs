/*
 * How a player enters a tourney: free, with a ticket, or for food.
 */
namespace Sh.ServerInteraction
{
    public enum TourneyParticipationType
    {
        FREE = 1,
        TOURNEY_TICKET = 2,
        FOOD = 3,
    }
}
