/*
 * Who may join a clan: anyone, by request, or private.
 */
namespace Sh.ServerInteraction
{
    public enum ClanInvitePolicy
    {
        OPEN = 1,
        BY_REQUEST = 2,
        PRIVATE = 3,
    }
}
