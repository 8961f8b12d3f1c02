/*
 * Triggers that can activate an ability: plain activation, damage and heal received or caused,
 * deaths, ability use and start, unit count changes, crits and chain projectiles.
 */
namespace Sh.Settings
{
    public enum ActivateType
    {
        /// <summary>
        /// INVALID_ACT shares this zero value, so the two compare equal and a switch cannot list
        /// both as cases.
        /// </summary>
        DEFAULT_ACTIVATE = 0,
        RECEIVE_DAMAGE = 1,
        RECEIVE_HEAL = 2,
        SUB_ABILITY = 3,
        CAUSE_DEFAULT_ATTACK_DAMAGE = 4,
        CAUSE_DAMAGE = 5,
        CAUSE_HEAL = 6,
        ON_DEATH = 7,
        ON_TARGET_DEATH = 8,
        ON_ABILITY_USE = 9,
        ON_ABILITY_START = 10,
        UNIT_COUNT_CHANGED = 11,
        CAUSE_DEFAULT_ATTACK_DAMAGE_CRIT = 12,
        CHAIN_PROJECTILE_CREATED = 13,
        // The default activation is the "not activated by a trigger" value.
        INVALID_ACT = DEFAULT_ACTIVATE,
    }
}
