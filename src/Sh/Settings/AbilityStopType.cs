/*
 * What happens when an ability stops; the only defined option falls back to the default attack.
 */
namespace Sh.Settings
{
    public enum AbilityStopType
    {
        APPLY_DEFAULT_ATTACK = 0,
    }
}
