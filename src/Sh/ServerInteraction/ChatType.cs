/*
 * Chat channels: global, clan, tourney and clan war.
 */
namespace Sh.ServerInteraction
{
    public enum ChatType
    {
        GLOBAL = 1,
        CLAN = 2,
        TOURNEY = 3,
        CLAN_WAR = 4,
    }
}
