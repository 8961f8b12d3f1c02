/*
 * Bonus kinds: collection boosts for six resources, then time reductions for pregnancy, child
 * growth and training.
 */
namespace Sh.Settings
{
    public enum BonusEffectType
    {
        COLLECT_GOLD = 1,
        COLLECT_MANA = 2,
        COLLECT_FOOD = 3,
        COLLECT_WOOD = 4,
        COLLECT_IRON = 5,
        COLLECT_INK = 6,

        PREGNANCY_TIME_DECREASE = 7,
        CHILD_GROWING_TIME_DECREASE = 8,
        TRAINING_TIME_DECREASE = 9,
    }
}
