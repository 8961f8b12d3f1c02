/*
 * Tourney lifecycle states; zero means unavailable, which is separate from having no tourney at
 * all.
 */
namespace Sh.ServerInteraction
{
    public enum TourneyStateType
    {
        TOURNEY_STATE_UNAVAILABLE = 0,
        TOURNEY_STATE_NO_TOURNEY = 1,
        TOURNEY_STATE_WAITING_FOR_START = 2,
        TOURNEY_STATE_ACTIVE = 3,
        TOURNEY_STATE_FINISHED = 4,
    };
}
