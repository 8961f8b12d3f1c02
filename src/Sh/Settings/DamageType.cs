/*
 * Damage kinds; NONE shares the value zero with UNKNOWN_DAMAGE.
 */
namespace Sh.Settings
{
    public enum DamageType
    {
        UNKNOWN_DAMAGE = 0,
        PHYSICAL = 1,
        MAGICAL = 2,
        NONE = UNKNOWN_DAMAGE,
    }
}
