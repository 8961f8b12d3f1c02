/*
 * Clan member roles; zero means the member has no role.
 */
namespace Sh.ServerInteraction
{
    public enum ClanMemberRole
    {
        NO_ROLE = 0,
        HEAD = 1,
        SUBSTITUTION = 2,
        OFFICER = 3,
        SOLDIER = 4,
        COLONEL = 5,
    }
}
