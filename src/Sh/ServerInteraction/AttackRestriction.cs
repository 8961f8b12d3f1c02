/*
 * Reason an attack cannot start; NONE means no restriction, and the values start at one.
 */
namespace Sh.ServerInteraction
{
    public enum AttackRestriction
    {
        NONE = 1,
        NOT_ENOUGH_FOOD = 2,
        NOT_ENOUGH_ENERGY = 3,
        BARRACK_UNDER_CONSTRUCTION = 4,
        HAS_NO_SOLDIERS = 5,
        SOLDIERS_DAMAGED = 6
    }
}
