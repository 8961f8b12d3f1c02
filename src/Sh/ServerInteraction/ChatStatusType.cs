/*
 * Chat status codes: ban and cooldown states, plus initial replay and initial ban values.
 */
namespace Sh.ServerInteraction
{
    public enum ChatStatusType
    {
        STATUS_PLAYER_BANNED = 1,
        STATUS_REPLAY_MSG_COOLDOWN = 2,
        INITIAL_REPLAY = 3,
        INITIAL_BAN = 4,
        STATUS_MSG_COOLDOWN = 5,
    }
}
