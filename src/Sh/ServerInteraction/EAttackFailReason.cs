/*
 * Why an attack failed. Causes run from the target being online or protected to server stops, a
 * finished tourney phase and a captcha check; zero is unknown.
 */
namespace Sh.ServerInteraction
{
    public enum EAttackFailReason
    {
        UNKNOWN_FAIL = 0,
        PLAYER_ONLINE = 1,
        UNDER_PROTECTION = 2,
        PLAYER_IN_BATTLE = 3,
        CONCURRENT_MODIFICATIONS = 4,
        SERVER_STOP_PLANNED = 5,
        PORTAL_BATTLES_STOPPED = 6,
        TOURNEY_PHASE_COMPLETED = 7,
        BATTLE_NOT_COMPLETED = 8,
        CAPTCHA = 9,
    }
}
