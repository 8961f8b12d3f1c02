/*
 * Result codes for clan war operations. One means success; the others are failure causes such as a
 * missing clan, missing rights, a locked map or concurrent changes.
 */
namespace Sh.ServerInteraction
{
    public enum ClanWarsOperationResult
    {
        SUCCESS = 1,
        NO_CLAN = 2,
        HAS_CLAN_WARS_REQUEST = 3,
        NO_CLAN_WARS_REQUEST = 4,
        WRONG_CLAN = 5,
        CLAN_WARS_DISABLED = 6,
        NOT_ENOUGH_RIGHTS = 7,
        CLAN_WAR_MAP_LOCKED = 8,
        CONCURRENT_CHANGES = 9,
        NO_GROUP = 10,
        MANAGEMENT_FINISHED = 11,
    }
}
