/*
 * Custom effect kinds; only a charged attack is defined.
 */
namespace Sh.Settings
{
    public enum CustomEffectType
    {
        CHARGED_ATTACK = 0,
    }
}
